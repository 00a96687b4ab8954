/*
 * Represents smart list rows loaded from CSV. SmartListFile belongs to a PlanningServer, each
 * SmartList row belongs to its file, and SmartListClassMap tells CsvHelper which header feeds
 * which property. Values pass through the property setters, which store them in the base object's
 * data under the property name and trim most text on the way in.
 */
using CsvHelper;
using CsvHelper.Configuration;
using System;
using System.Collections.Generic;
using System.Security.Policy;
using System.Xml.Serialization;
using RalroRex;
using RalroRex.Hyperion;

namespace EPM
{
    public class SmartListFile : IXmlObject
    {
        public PlanningServer Parent
        {
            get
            {
                // Returns the PlanningServer that is the source of the first
                // PlanningServerSmartListFile relationship to this file, or null.
                xRelationship rel = Context.Relationships.GetFirstByTypes(typeof(PlanningServer), typeof(PlanningServerSmartListFile), GetType(), ID);
                return (PlanningServer)rel?.Source;
            }
        }
    }

    [CoreClassObject(IsSearchable = true, IsComparable = true)]
    public class SmartList : IXmlObject
    {
        public SmartListFile Parent
        {
            get
            {
                // Finds the owning file through SmartListFileSmartList, and returns null when the
                // row is not linked.
                xRelationship rel = Context.Relationships.GetFirstByTypes(typeof(SmartListFile), typeof(SmartListFileSmartList), GetType(), ID);
                return (SmartListFile)rel?.Source;
            }
        }

        [NonSearchable]
        public SmartListFile Search => Parent;

        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string SmartListName
        {
            get => ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            // Trim runs before storing, so a null value throws here; the other trimming setters
            // follow the same rule. Example: " Scenario " is stored as Scenario.
            set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value.Trim());
        }

        [CoreDefault(Order = 3, IsSearchable = true, IsComparable = true)]
        public string Operation
        {
            get => ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value.Trim());
        }

        [CoreDefault(Order = 4, IsSearchable = true, IsComparable = true)]
        public string Label
        {
            get => ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value.Trim());
        }

		/// <summary>
		/// Held as text, not as a number.
		/// </summary>
		[CoreDefault(Order = 5, IsSearchable = true, IsComparable = true)]
		public string DisplayOrder
		{
            get => ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4));
			set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value.Trim());
		}

		[CoreDefault(Order = 6, IsSearchable = true, IsComparable = true)]
		public string MissingLabel
		{
			get => ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4));
			set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value.Trim());
		}

		[CoreDefault(Order = 7, IsSearchable = true, IsComparable = true)]
		public string UseFormMissingLabel
		{
			get => ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4));
			set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value.Trim());
		}

		[CoreDefault(Order = 8, IsSearchable = true, IsComparable = true)]
		public int? EntryID
		{
			// Nullable, so a row without an entry number can hold null. The value is stored
			// without trimming.
			get => ValueInt(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4));
			set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
		}

		[CoreDefault(Order = 9, IsSearchable = true, IsComparable = true)]
		public string EntryName
		{
			get => ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4));
			set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value.Trim());
		}

		[CoreDefault(Order = 10, IsSearchable = true, IsComparable = true)]
		public string EntryLabel
		{
			get => ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4));
			// Stored as given, so surrounding spaces in an entry label are kept, unlike the other
			// text fields.
			set => SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
		}
    }

    /// <summary>
    /// Each Name is the CSV header text for its property. With CsvHelper's defaults a header must
    /// match this text exactly, so renaming a column in the file means changing it here too.
    /// </summary>
    public sealed class SmartListClassMap : ClassMap<SmartList>
    {
        public SmartListClassMap() 
        {
            // The header contains a space and a capital N: SmartList Name.
            Map(m => m.SmartListName).Name("SmartList Name");
            Map(m => m.Operation).Name("Operation");
            Map(m => m.Label).Name("Label");
            Map(m => m.DisplayOrder).Name("Display Order");
            Map(m => m.MissingLabel).Name("Missing Label");
            Map(m => m.UseFormMissingLabel).Name("Use Form Missing Label");
            Map(m => m.EntryID).Name("Entry ID");
            Map(m => m.EntryName).Name("Entry Name");
            Map(m => m.EntryLabel).Name("Entry Label");
        }
    }
}
