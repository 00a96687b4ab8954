/*
 * Calculation is a data-model object owned by a Database through a DatabaseCalculation
 * relationship. Parent and Search both ask the shared context's relationship list for the first
 * link whose target is this object's ID, and return that link's source as a Database, or null when
 * there is no link. UniqueName, Description and Contents keep no fields: they are read and written
 * through ValueString and SetData under their own property names.
 */
using System.Collections.Generic;
using EPM.Enums;
using RalroRex;
using RalroRex.Data_Model;
using RalroRex.Data_Model.Collections;
using CsvHelper.Configuration.Attributes;

namespace EPM
{
    [CoreClassObject(IsComparable = true, IsSearchable = true )]
    public class Calculation : xObject
    {
        public new Database Parent
        {
            get
            {
                // Matches on source type, relationship type and target type plus this ID; the ?.
                // turns a missing link into a null Parent instead of an exception.
                xRelationship rel = this.Context.Relationships.GetFirstByTypes(
                    sourceType: typeof(Database),
                    relationshipType: typeof(DatabaseCalculation),
                    targetType: typeof(Calculation),
                    senderObject: this.ID
                    );
                return (Database)rel?.Source;
            }
        }

        [NonSearchable("")]
        public Database Search
        {
            get
            {
                xRelationship rel = this.Context.Relationships.GetFirstByTypes(
                    sourceType: typeof(Database),
                    relationshipType: typeof(DatabaseCalculation),
                    targetType: typeof(Calculation),
                    senderObject: this.ID
                    );
                return (Database)rel?.Source;
            }
        }
        /// <summary>
        /// Each accessor is named "get_X" or "set_X", and dropping the first four characters leaves
        /// "X", so the storage key always equals the property name (get_UniqueName reads
        /// "UniqueName"). Renaming a property changes its key, and values stored earlier under the
        /// old name are no longer found.
        /// </summary>
        public override string UniqueName { get {return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4),value);}}
        [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Description { get {return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4),value);}}
        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string Contents { get {return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4),value);}}
    }
}
