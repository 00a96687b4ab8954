/*
 * Plain settable record pairing an ADGroup string with a ProfileName string, with no logic of its
 * own.
 */
using System.ComponentModel.DataAnnotations;
using System.Data.SqlClient;
using System.Xml.Serialization;
using RalroRex;
using RalroRex.Common;
using RalroRex.Common.Notifications;

namespace FenleTia.Security
{
    public class ProfileByGroup
    {
        public string ADGroup { get; set; }
        public string ProfileName { get; set; }
    }
}
