using DordaTix.Data_Model.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using TM1;
using RalroRex;

namespace DordaTix.Generation
{
    /// <summary>
    /// Repairs models: drops an invalid cube that duplicates a valid one, and rebuilds every rule
    /// from raw rule text when any cube has more than one rule.
    /// </summary>
    public static class DuplicateRulesDatafix
    {
        /// <summary>
        /// Apply and remove any duplicate rules/subsets
        /// </summary>
        /// <param name="model">model to check</param>
        /// <param name="db">database to remove duplicates from</param>
        /// <returns>Boolean to determine if the model should be saved</returns>
        public static bool Apply(Model model, IPersistance db)
        {
            ModelRepository modelRepo = new ModelRepository();

            bool Save = false;
            // When the model is not stored, changes are made in memory only and no repository
            // deletes run.
            bool Exists = modelRepo.CheckIfModelExists(model.ContextID);

            //Part 1 : First check if there is a duplicate cube object
            var dupCubeCheck = model.Objects.Where(x => x.GetType() == typeof(Cube)).Select(x => (Cube)x).GroupBy(x => x.Name).Where(x => x.Count() == 2);
            // Only names appearing exactly twice are checked; three or more copies are left as
            // they are.
            foreach (var dup in dupCubeCheck)
            {
                // 1 Prefer non-invalid
                var validCubes = dup.Where(x => x.isInvalid == false);
                var invalidCubes = dup.Where(x => x.isInvalid == true);

                // Acts only on one valid plus one invalid; two valid or two invalid copies are
                // kept.
                if (validCubes.Count() == 1 && invalidCubes.Count() == 1)
                {
                    Save = true;

                    var objectToRemove = invalidCubes.First();
                    model.Objects.Remove(objectToRemove);

                    if(Exists) modelRepo.DeleteFromModel(objectToRemove.ContextID, objectToRemove.ID, "object", "TM1_Cube");
                }
            }

            //Part 2 : Any cubes with more than one rule
            foreach (Cube cube in model.Cubes.ToList())
            {
                var rules = cube.Context.Relationships.GetByTypes(typeof(CubeRule), cube.GetType(), typeof(Rule), cube.ID).Select(x=>x.Target).Cast<Rule>();

                // One cube with several rules is enough to rebuild rules for all cubes, so the
                // loop stops at the first.
                if(rules.Count() > 1)
                {
                    Save = true;
                    break;
                }
            }

            if (Save)
            {
                //Key Model objects to remove
                Type[] objectTypes = { typeof(TM1Region), typeof(QDRule), typeof(TM1Rule), typeof(TM1RuleFeeder), typeof(Rule) };

                //Key Relationships to remove
                Type[] relationshipTypes = { typeof(CubeSourceCube), typeof(CubeTargetCube), typeof(CubeTargetFeederCube), typeof(CubeTM1Feeder), typeof(CubeTM1Rule), typeof(CubeQDRule), typeof(RuleTM1Region), typeof(RuleLookup), typeof(CubeRule) };

                //Get all the raw files from each cube
                var allRuleTuples = model.Cubes.Select(x => new Tuple<Rule, string>(new Rule() { Name = x.Name, SourceFile = x.Name, LastUpdateFile = x.LastUpdateFile }, x.RawRuleFile)).ToList();

                //Get all the key objects and relationships for wiping.
                var keyObjects = model.Objects.Where(x => objectTypes.Contains(x.GetType())).ToList();
                // Lists are captured first so the collections are not changed while they are being
                // enumerated.
                var keyRelationships = model.Relationships.Where(x => relationshipTypes.Contains(x.GetType())).ToList();

                foreach(var keyObject in keyObjects)
                {
                    model.Objects.Remove(keyObject);
                    // The repository table name is the logical name with dots changed to
                    // underscores.
                    if (Exists) modelRepo.DeleteFromModel(keyObject.ContextID, keyObject.ID, "object", keyObject.LogicalName.Replace('.', '_'));
                }

                foreach (var keyRelationship in keyRelationships)
                {
                    model.Relationships.Remove(keyRelationship);
                    if (Exists) modelRepo.DeleteFromModel(keyRelationship.ContextID, keyRelationship.ID, "relationship", keyRelationship.LogicalName.Replace('.', '_'));
                }

                //Re-flesh the models out by ingesting the raw rule into the model again, WITHOUT SAVING -> Otherwise we'd have to delete the rule
                foreach (var ruleTuple in allRuleTuples)
                {
                    // The new Rule takes the cube's name as both Name and SourceFile, which ties
                    // the reparsed rule back to that cube.
                    var rule = ruleTuple.Item1;
                    model.AddObject(rule);

                    // A null raw rule file is parsed as empty text, so a cube without rules still
                    // gets an empty Rule.
                    if (rule is IFileParsing)
                        ((IFileParsing)rule).ProcessFile(new FileReader.FileDetails("")
                        {
                            RawFile = ruleTuple.Item2 ?? string.Empty,
                            FullName = rule.SourceFile,
                            Name = rule.SourceFile,
                            IsApi = true
                        });
                }

                //If the model exists then we want to save it
                return Exists;
            }

            //No changes
            return false;
        }
    }
}
