/*
 * Formula is a data-model object whose only member of its own, UniqueName, is stored under the key
 * "UniqueName", which is taken from the accessor's name.
 */
using System.Collections.Generic;
using RalroRex;
using RalroRex.Data_Model;
using RalroRex.Data_Model.Collections;

namespace EPM
{
    [CoreClassObject(IsComparable = true, IsSearchable = false)]
    public class Formula : xObject
    {
        public override string UniqueName { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
    }
}
