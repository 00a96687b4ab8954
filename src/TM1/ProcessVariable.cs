/*
 * Describes one variable of a process, holding its name, type, position, byte range and default
 * value in the base object's keyed data store. The owning process is not stored on the variable;
 * Parent derives it from a process-variable relationship that targets this instance. The
 * constructor sets every stored value except DefaultValue and UniqueName, which are assigned
 * afterwards, the latter through setUniqueName or the property.
 */
using System;
using System.Xml.Serialization;
using RalroRex;
using System.Linq;

namespace TM1
{
    public class ProcessVariable : xObject
    {
        public ProcessVariable() : base() { }

        public ProcessVariable(string VariableName, string Type, string Position, int StartByte, int EndByte): base() 
        {
            Name = VariableName;
            this.Type = Type;
            this.Position = Position;
            this.StartByte = StartByte;
            this.EndByte = EndByte;
        }

        #region Relationship Properties

        public Process Parent
        {
            get
            {
                // Looks for a ProcessVariableRelationship whose source is exactly a Process and
                // whose target is this variable, and returns that source. Returns null when no
                // such link is present in this object's relationships.
                return Relationships.Where(d => d.Source.GetType() == typeof(TM1.Process) && d.GetType() == typeof(TM1.ProcessVariableRelationship) && d.Target == this).Select(d => d.Source).Cast<Process>().FirstOrDefault();
            }
        }

        #endregion

        [NonSearchable("")]
        [CoreDefault(Order = 1)]
        public string UniqueName
        {
            get { return base.ValueString("UniqueName"); }
            set { this.SetData("UniqueName", value); }
        }

        [CoreDefault(Order =1)]
        public new string Name
        {
            get { return base.Name; }
            set { base.Name = value; }
        }

        [CoreDefault(Order = 2)]
        public string Type
        {
            get { return base.ValueString("Type"); }
            set { this.SetData("Type", value); }
        }

        [CoreDefault(Order = 3)]
        public string Position
        {
            get { return base.ValueString("Position"); }
            set { this.SetData("Position", value); }
        }

        [NonSearchable("")]
        [CoreDefault(Order = 4)]
        public int StartByte
        {
            // StartByte and EndByte are stored as integers and excluded from search. The
            // constructor stores them as given, so their order is whatever the caller passes.
            get { return base.ValueInt("StartByte"); }
            set { this.SetData("StartByte", value); }
        }

        [NonSearchable("")]
        [CoreDefault(Order = 5)]
        public int EndByte
        {
            get { return base.ValueInt("EndByte"); }
            set { this.SetData("EndByte", value); }
        }

        [CoreDefault(Order = 6)]
        public string DefaultValue
        {
            get { return base.ValueString("DefaultValue"); }
            set { this.SetData("DefaultValue", value); }
        }

        public override System.Collections.Generic.IList<xRelationship> GetRelationshipsWithCustomSerialisationRules()
        {
            throw new NotImplementedException();
        }

        public void setUniqueName(string UniqueName)
        {
            this.UniqueName = UniqueName;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
