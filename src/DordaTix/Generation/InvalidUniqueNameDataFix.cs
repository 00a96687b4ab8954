/*
 * Rebuilds the UniqueName of view selections and of top-level model objects in memory, writing
 * each new value to the repository as it is set. View title, column and row selections get their
 * parent's name, the view name and their own name joined with '@'. Cubes, dimensions and processes
 * that are not invalid, and every chore, take their plain Name. Objects whose names start with '}'
 * are skipped in the second group, and any exception ends the pass silently.
 */
using DordaTix.Data_Model.Repository;
using System;
using System.Linq;
using TM1;
using RalroRex;

namespace DordaTix.Generation
{
    public static class InvalidUniqueNameDataFix
    {
        /// <summary>
        /// Always returns false, so callers never save the model because of this method; every
        /// change reaches the repository directly through UpdateUniqueName.
        /// </summary>
        public static bool Apply(Model model, IPersistance db)
        {
            // An exception in any loop skips everything after it, but names already set in memory
            // and rows already written by UpdateUniqueName stay changed.
            try { 

            ModelRepository modelRepo = new ModelRepository();
            bool Exists = modelRepo.CheckIfModelExists(model.ContextID);

            var viewObjects = model.Objects.Where(x => x.GetType() == typeof(NativeView)).Select(x => (NativeView)x);
            foreach (var view in viewObjects)
            {
                foreach (var title in view.TitleElements)
                {
                    // A title with parent Region in view Sales named North becomes
                    // Region@Sales@North; titles are written to the TM1_ViewTitle table, while
                    // columns and rows share TM1_ViewAxisSelection.
                    title.UniqueName = title.Parent.Name + '@' + view.Name + '@' + title.Name;
                    modelRepo.UpdateUniqueName("TM1_ViewTitle", title.UniqueName, title.ID);
                }

                foreach (var column in view.ColumnElements)
                {
                    column.UniqueName = column.Parent.Name + '@' + view.Name + '@' + column.Name;
                    modelRepo.UpdateUniqueName("TM1_ViewAxisSelection", column.UniqueName, column.ID);
                }

                foreach (var row in view.RowElements)
                {
                    row.UniqueName = row.Parent.Name + '@' + view.Name + '@' + row.Name;
                    modelRepo.UpdateUniqueName("TM1_ViewAxisSelection", row.UniqueName, row.ID);
                }
            }

            // These queries are lazy, so each one scans model.Objects again when its loop runs;
            // the exact type match leaves out instances of subclasses of Cube, Dimension, Process
            // or Chore.
            var cubeObjects = model.Objects.Where(x => x.GetType() == typeof(Cube) && !x.Name.StartsWith("}")).Select(x => (Cube)x);
            var dimObjects = model.Objects.Where(x => x.GetType() == typeof(Dimension) && !x.Name.StartsWith("}")).Select(x => (Dimension)x);
            var processObjects = model.Objects.Where(x => x.GetType() == typeof(Process) && !x.Name.StartsWith("}")).Select(x => (Process)x);
            var chores = model.Objects.Where(x => x.GetType() == typeof(Chore) && !x.Name.StartsWith("}")).Select(x => (Chore)x);

            //Cube objects without duplicates
            var nonInvalidCubes = cubeObjects.Where(x => x.isInvalid == false);
            foreach (var nonInvalidCube in nonInvalidCubes)
            {
                nonInvalidCube.UniqueName = nonInvalidCube.Name;
                modelRepo.UpdateUniqueName("TM1_Cube", nonInvalidCube.Name, nonInvalidCube.ID);
            }

            //Dimension objects without duplicates
            var nonInvalidDimensions = dimObjects.Where(x => x.isInvalid == false);
            foreach (var nonInvalidDimension in nonInvalidDimensions)
            {
                nonInvalidDimension.UniqueName = nonInvalidDimension.Name;
                modelRepo.UpdateUniqueName("TM1_Dimension", nonInvalidDimension.Name, nonInvalidDimension.ID);
            }

            var nonInvalidProcesses = processObjects.Where(x => x.isInvalid == false);
            foreach (var nonInvalidProcess in nonInvalidProcesses)
            {
                nonInvalidProcess.UniqueName = nonInvalidProcess.Name;
                modelRepo.UpdateUniqueName("TM1_Process", nonInvalidProcess.Name, nonInvalidProcess.ID);
            }

            //Chore objects without duplicates... n/a if invalid because the relationship sends it to a process with that name.
            foreach (var chore in chores)
            {
                chore.UniqueName = chore.Name;
                modelRepo.UpdateUniqueName("TM1_Chore", chore.Name, chore.ID);
            }

        }
            catch (Exception)
            {
                //ignored - This function is just populating unique names if they are blank.
            }

            return false;
    }
}
}
