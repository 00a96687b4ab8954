/*
 * Describes a server and its settings. Text fields are read with ValueString, counts and limits
 * with ValueInt, and switches with ValueBoolean. Each setter passes the value to SetData under the
 * same literal key as its getter. Unlike Report and Rule, Server has no Parent relationship. Its
 * settings are flat properties whose names prefixed Security_ group the security options.
 * LastUpdateFile takes its value from GenerateDate on the base object rather than from a stored
 * key.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Json;
using System.Xml.Serialization;
using RalroRex;

namespace EPM
{
        [CoreClassObject(IsComparable = true, IsSearchable = true)]
        public class Server : xObject
        {
            public Server() { }

            /// <summary>
            /// Overrides the base UniqueName and keeps it under the literal key UniqueName.
            /// </summary>
            public override string UniqueName{ get { return ValueString("UniqueName"); } set { SetData("UniqueName", value); } }

            public string Description { get { return ValueString("Description"); } set { SetData("Description", value); } }

            public string EssbaseConfigSettings { get { return ValueString("EssbaseConfigSettings"); } set { SetData("EssbaseConfigSettings", value); } }

            /// <summary>
            /// The key is the exact property text, spelling included. A rename must change the
            /// getter key and the setter key together, or reads and writes will use different keys.
            /// </summary>
            public int Security_UsernameAndPasswordManagement_LoginAttemptsBeforeDisabled { get { return ValueInt("Security_UsernameAndPasswordManagement_LoginAttemptsBeforeDisabled"); } set { SetData("Security_UsernameAndPasswordManagement_LoginAttemptsBeforeDisabled", value); } }

            public int Security_NumberOfInactiveDaysBeforeDisabled { get { return ValueInt("Security_NumberOfInactiveDaysBeforeDisabled"); } set { SetData("Security_NumberOfInactiveDaysBeforeDisabled", value); } }

            /// <summary>
            /// The odd spelling is part of the key, so it must not be corrected in one accessor
            /// only.
            /// </summary>
            public int Security_NumberofOfDaysBeforeUserMustChangePassword { get { return ValueInt("Security_NumberofOfDaysBeforeUserMustChangePassword"); } set { SetData("Security_NumberofOfDaysBeforeUserMustChangePassword", value); } }

            public int Security_AutoLogOff_InactiveLimit { get { return ValueInt("Security_AutoLogOff_InactiveLimit"); } set { SetData("Security_AutoLogOff_InactiveLimit", value); } }

            public int Security_AutoLogOff_CheckEvery { get { return ValueInt("Security_AutoLogOff_CheckEvery"); } set { SetData("Security_AutoLogOff_CheckEvery", value); } }

            /// <summary>
            /// Boolean settings read through ValueBoolean, matching the bool type of the property.
            /// </summary>
            public bool Security_PermissionToCreateUnicodeApplications { get { return ValueBoolean("Security_PermissionToCreateUnicodeApplications"); } set { SetData("Security_PermissionToCreateUnicodeApplications", value); } }

            public bool Security_SharedServicesSecurityMode { get { return ValueBoolean("Security_SharedServicesSecurityMode"); } set { SetData("Security_SharedServicesSecurityMode", value); } }

            public string Locale { get { return ValueString("Locale"); } set { SetData("Locale", value); } }

            public long LoginId { get { return ValueInt("LoginId"); } set { SetData("LoginId", value); } }

            public double OlapSecurityMode { get { return ValueInt("OlapSecurityMode"); } set { SetData("OlapSecurityMode", value); } }

            public string OlapServerVersion { get { return ValueString("OlapServerVersion"); } set { SetData("OlapServerVersion", value); } }

            public string StartCommand { get { return ValueString("StartCommand"); } set { SetData("StartCommand", value); } }

            /// <summary>
            /// Stored like the other switches, under the literal key Connected.
            /// </summary>
            public bool Connected { get { return ValueBoolean("Connected"); } set { SetData("Connected", value); } }

            public bool UnicodeEnabled { get { return ValueBoolean("UnicodeEnabled"); } set { SetData("UnicodeEnabled", value); } }

            public string SourceFile { get { return ""; } set { } }


            /// <summary>
            /// Returns the base object's GenerateDate; the setter stores nothing, so assigned
            /// values are not kept.
            /// </summary>
            public DateTime? LastUpdateFile { get { return GenerateDate; } set {  } }
            public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules() { throw new NotImplementedException(); }
        }
  
}
