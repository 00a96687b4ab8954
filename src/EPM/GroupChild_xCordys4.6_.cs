/*
 * Plain record of one group membership row, filled by CsvHelper through GroupChildMap. Unlike the
 * other types here, it keeps its values in auto-properties and is not an xObject.
 */
using CsvHelper.Configuration.Attributes;
using System.Xml.Serialization;
using RalroRex;
using EPM;

namespace EPM
{
    public class GroupChild
    {
        public string GroupChildId { get; set; }
        public string GroupId { get; set; }
        public string GroupProvider { get; set; }
        public string UserId { get; set; }
        public string UserProvider { get; set; }
    }
}
