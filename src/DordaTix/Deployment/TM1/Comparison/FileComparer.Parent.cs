/*
 * Reads a property named Parent from any object through reflection, returning it as an xObject or
 * null when no such property exists.
 */
using System.Reflection;
using RalroRex;

namespace DordaTix.Deployment.TM1.Comparison
{
    public partial class FileComparer : IComparer
    {
        public static xObject GetParent(object Value)
        {
            // The flags also match static and non-public properties, so a private Parent is still
            // found.
            if (Value.GetType().GetProperty("Parent", BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic) is PropertyInfo Property)
            {
                // The cast throws if Parent holds a non-xObject value.
                xObject P = (xObject)Property.GetValue(Value, null);
                if (P != null)
                    return P;
                else
                    return null;
            }
            else
            {
                return null;
            }
        }
    }
}
