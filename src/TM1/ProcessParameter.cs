/*
 * Holds one process parameter as a persisted, comparable object, with its name, prompt and value
 * kept in the base object's keyed data store rather than in fields.
 */
using System;
using System.Xml.Serialization;
using RalroRex;
using System.Collections.Generic;

namespace TM1
{
	[CoreClassObject(PersistObject = true, IsComparable = true)]
	public class ProcessParameter: xObject
	{
        public ProcessParameter(): base() { }
        public ProcessParameter(string ParamName, string Prompt, string Value) 
		{
			Name = ParamName;
			this.Prompt = Prompt;
			this.Value = Value;
		}

		#region Properties

		[CoreDefault(Order = 1)]
		public new string Name
		{
			get { return base.Name; }
			set { base.Name = value; }
		}

		[CoreDefault(Order = 2)]
		public string Prompt
		{
			get { return base.ValueString("Prompt"); }
			set { this.SetData("Prompt", value); }
		}

		[CoreDefault(Order = 3)]
		public string Value
		{
			get { return base.ValueString("Value"); }
			set { this.SetData("Value",value); }
		}

		/// <summary>
		/// Marked as neither searchable nor comparable, so the framework's search and comparison
		/// leave this value out.
		/// </summary>
		[NonSearchable("")]
		[CoreDefault(Order = 4,IsSearchable = false,IsComparable =false)]
		public string UniqueName
		{
			get { return base.ValueString("UniqueName"); }
			set { this.SetData("UniqueName", value); }
		}

		#endregion


		public override System.Collections.Generic.IList<xRelationship> GetRelationshipsWithCustomSerialisationRules()
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Has the same effect as assigning UniqueName directly: the value is written to the keyed
		/// data store.
		/// </summary>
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
