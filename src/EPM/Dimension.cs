/*
 * Dimension is a data-model object that belongs to an Outline through an OutlineDimension
 * relationship; Parent resolves that owner and Search simply returns Parent. Most other properties
 * are read and written through the Value and SetData calls under their own property names, and
 * enums are stored as integers and cast back on read. SourceFile and LastUpdateFile hold nothing
 * themselves: they return an empty string and the inherited GenerateDate, and their setters
 * discard whatever they are given.
 */
using System;
using System.Collections.Generic;
using EPM.Enums;
using RalroRex;
using RalroRex.Data_Model;
using RalroRex.Data_Model.Collections;
using CsvHelper.Configuration.Attributes;

namespace EPM
{
    [CoreClassObject(IsComparable = true, IsSearchable = true )]
    public class Dimension : xObject
    {
        public new Outline Parent
        {
            get
            {
                // The target type comes from GetType() at run time rather than a fixed
                // typeof(Dimension), so the lookup follows whatever class the instance actually
                // is.
                xRelationship rel = this.Context.Relationships.GetFirstByTypes(
                    sourceType: typeof(Outline),
                    relationshipType: typeof(OutlineDimension),
                    targetType: this.GetType(),
                    senderObject: this.ID
                    );
                return (Outline)rel?.Source;
            }
        }
        [NonSearchable("")]
        public Outline Search
        {
            get
            {
                return Parent;
            }
        }
        /// <summary>
        /// The storage key is the accessor name minus its four-character get_ or set_ prefix, so
        /// get_ActualSize reads the key "ActualSize" and set_ActualSize writes it.
        /// </summary>
        public override string UniqueName { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        public int ActualSize { get { return ValueInt(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        /// <summary>
        /// The value is read through ValueInt and then cast, so the stored number should match a
        /// member of AttributeDimensionType; an integer that matches no member still casts without
        /// error and gives an unnamed enum value.
        /// </summary>
        public AttributeDimensionType AttributeDimensionType { get { return (AttributeDimensionType)ValueInt(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        public DimensionCategory Category { get { return (DimensionCategory)ValueInt(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        public int DeclaredSize { get { return ValueInt(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Description { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        public bool DimensionNameUniqueness { get { return ValueBoolean(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        public int DimensionNumber { get { return ValueInt(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        public string GenerationName { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        public string LevelName { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        public StorageType StorageType { get { return (StorageType)ValueInt(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        public TagEnum Tag { get { return (TagEnum)ValueInt(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string UserDefinedAttributes { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        /// <summary>
        /// Order is stored like any other field, so it is not worked out from DimensionNumber or
        /// from the dimension's position.
        /// </summary>
        [CoreDefault(Order = 2, IsSearchable = false, IsComparable = false)]
        public int Order { get { return ValueInt(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        /// <summary>
        /// Always returns an empty string, and the setter drops any value assigned to it.
        /// </summary>
        public string SourceFile { get { return ""; } set { } }
        /// <summary>
        /// Returns the inherited GenerateDate; the setter ignores its value, so this property can't
        /// change the date.
        /// </summary>
        public DateTime? LastUpdateFile { get { return this.GenerateDate; } set { } }
    }
}
