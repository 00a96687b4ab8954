using System;

namespace TM1
{
    /// <summary>
    /// so file parsing has a target...
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]

    public class TM1Attributes : RalroRex.ExtensionAttribute
    {
        public TM1Attributes()
        {

        }
    }

    /// <summary>
    /// how TM1 objects are written to and read from a TM1 file
    /// </summary>
    [Serializable]
    [AttributeUsage(AttributeTargets.All)]
    public class TM1FileAttribute : RalroRex.ExtensionAttribute
    {
        /// <summary>
        /// the actual TM1 coding used to define this propety in a TM1 file
        /// </summary>
        public string TM1Code = string.Empty;

        /// <summary>
        /// Marks a property whose value may span several lines in the file.
        /// </summary>
        public bool IsMultiline = false;

        /// <summary>
        /// Defaults to true, so a property is treated as a code block unless the attribute says
        /// otherwise.
        /// </summary>
        public bool IsCodeBlock = true;

        /// <summary>
        /// sometimes there is an alternate keyword when the property appears in a different OBJ, according to SKU - eg #Cube for processes
        /// </summary>
        public string KeyWord = string.Empty;

        // For switch based processing...

        public string PropertyType= string.Empty;

        /// <summary>
        /// Settings are given through named arguments on the attribute; all default to empty or the
        /// values above.
        /// </summary>
        public TM1FileAttribute()
        {
        }
    }

    /// <summary>
    /// use encodings to decide whether to use an xml parser or not
    /// </summary>
    [Serializable]
    [AttributeUsage(AttributeTargets.All)]
    public class XmlSettings : RalroRex.ExtensionAttribute
    {
        /// <summary>
        /// Towards the end of the TI File there is this section - but starts with #Text = we ignore that whole block
        /// </summary>
        public bool IgnoreBody = false;

        /// <summary>
        /// IgnoreBody defaults to false, so the body section is read unless the attribute turns it
        /// off.
        /// </summary>
        public XmlSettings()
        {
        }
    }

    /// <summary>
    /// so file parsing has a target...
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class TM1WSAttribute:RalroRex.ExtensionAttribute
    {
        /// <summary>
        /// Name and AttributeType default to empty strings rather than null.
        /// </summary>
        public string Name = string.Empty;
        public string AttributeType = string.Empty;

        public TM1WSAttribute()
        {
        }
    }
}
