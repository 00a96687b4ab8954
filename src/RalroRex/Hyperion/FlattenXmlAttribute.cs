/*
 * Attribute that controls how a member takes part in flattening. GetUniqueNamePart returns the
 * Override name if one is set; otherwise it reads the named property from the given object by
 * reflection; with neither set it returns an empty string. Index and IgnoreImplicitContext can be
 * set only as named arguments.
 */
using System;

namespace RalroRex.Hyperion
{
    public class FlattenXmlAttribute : Attribute
    {
        public bool Skip { get; set; }
        public string Property { get; set; }
        public bool Index { get; set; }
        public bool IgnoreImplicitContext { get; set; }
        public bool ParentIsEmpty { get; set; }

        public string GetUniqueNamePart(dynamic obj)
        {
            if (Override != null)
                return Override;

            if (Property != null)
            {
                // The value is converted to string at runtime on return, so a property of another
                // type fails there. GetProperty returns null for an unknown name, so the following
                // GetValue call fails.
                dynamic val = obj.GetType().GetProperty(Property).GetValue(obj, null);
                return val;
            }

            return string.Empty;
        }

        public string Override { get; set; }

        public FlattenXmlAttribute(bool skip = false, string property = null, string name = null, bool ParentIsEmpty = false)
        {
            this.ParentIsEmpty = ParentIsEmpty;
            Skip = skip;
            Property = property;
            Override = name;
        }
    }
}
