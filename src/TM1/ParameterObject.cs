/*
 * Models one process parameter whose links to processes are found by querying relationships, not
 * by stored fields. Parent searches this object's own relationship list for the owning Process.
 * TargetProcesses asks the context-wide relationship store instead. UniqueName and
 * ParameterLogicalName are plain string values kept through SetData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using RalroRex;

namespace TM1
{
    [CoreClassObject(PersistObject = true, IsComparable = true, IsSearchable = true)]
    public class ParameterObject : xObject
    {
        public ParameterObject() : base() { }

        public ParameterObject(string Name = "")
            : base()

        {
            this.Name = Name;
        }



        [NonSearchable]
        public Process Parent
        {
            get
            {
                // First takes the first DimensionProcess link that has this parameter as source
                // and a Process as target. The second query runs only when that finds nothing, and
                // the result stays null if neither query matches.
                Process xObject = (from d in Relationships where d.GetType() == typeof(DimensionProcess) && d.Target.GetType() == typeof(Process) && (d.Source == this) select d.Target).Cast<Process>().FirstOrDefault();

                if (xObject == null)
                    xObject = (from d in Relationships where d.GetType() == typeof(CubeSourceProcess) || d.GetType() == typeof(CubeTargetProcess) && (d.Target == this) && d.Source.GetType() == typeof(Process) select d.Source).Cast<Process>().FirstOrDefault();

                return xObject;
            }
        }

        [NonSearchable]
        public string UniqueName
        {
            get { return ValueString(); }
            set { SetData("UniqueName", value); }
        }

        [NonSearchable]
        public IList<Process> TargetProcesses 
        {
            // Queries the context's relationship store by the CubeSourceProcess, Process and
            // ParameterObject types and this object's ID. It returns a new list of the matching
            // relationships' sources cast to Process, which is empty when nothing matches.
            get { return Context.Relationships.GetByTypes(typeof(CubeSourceProcess), typeof(Process), typeof(ParameterObject), ID).Select(x => x.Source).Cast<Process>().ToList<Process>(); }
        }

        [NonSearchable]
        [CoreDefaultAttribute(Order = 2, IsSearchable = false)]
        public string ParameterLogicalName
        {
            get { return ValueString(); }
            set { SetData("ParameterLogicalName", value); }
        }

        public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules()
        {
            throw new NotImplementedException();
        }
    }
}
