using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EPM
{
    /// <summary>
    /// A static class, so it has no instances and no constructor. Its only member is the shared
    /// role table below, which is built the first time the class is touched. There is no method
    /// that resets or rebuilds the table, so whatever contents it has at a given moment stay for
    /// the rest of the process.
    /// </summary>
    public static class DefaultSecurityRoles
    {
        /// <summary>
        /// This is a public static field, not a method or property, so reading GetDefaults always
        /// returns the same dictionary object. The collection initializer calls Add for each pair.
        /// A repeated key would therefore throw during type initialization and leave the class
        /// unusable. RoleId alone is not unique: "FDM:1" appears once with ProductType "AIF" and
        /// once with "FDM", and "FDM:504" does the same. Their keys differ only in the ou segment,
        /// so a lookup needs the full key. A search by RoleId alone could match two entries. Name
        /// strings are stored exactly as written, including any trailing spaces, so name
        /// comparisons must match them character for character.
        /// </summary>
        public static Dictionary<string, SecurityRole> GetDefaults = new Dictionary<string, SecurityRole>()
        {
            {
                "native://DN=cn=BIEE:0001,ou=BIEE,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "BIEE:0001", ProductType = "BIEE", Name = @"BIHomeWorkspaceAppMenu ", Description = @"Controls access to the BI Home Workspace application menu.", InternalId = "native://DN=cn=BIEE:0001,ou=BIEE,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=BIEE:0002,ou=BIEE,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "BIEE:0002", ProductType = "BIEE", Name = @"BICatalogWorkspaceAppMenu  ", Description = @"Controls access to the BI Catalog Workspace application menu.", InternalId = "native://DN=cn=BIEE:0002,ou=BIEE,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=BIEE:0003,ou=BIEE,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "BIEE:0003", ProductType = "BIEE", Name = @"BIDashboardsWorkspaceAppMenu  ", Description = @"Controls access to the BI Interactive Dashboards Workspace application menu.", InternalId = "native://DN=cn=BIEE:0003,ou=BIEE,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=BPM:0001,ou=BPM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "BPM:0001", ProductType = "BPM", Name = @"Essbase Studio Administrator", Description = @"Essbase Studio Server Administrator", InternalId = "native://DN=cn=BPM:0001,ou=BPM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=BPM:0002,ou=BPM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "BPM:0002", ProductType = "BPM", Name = @"Essbase Studio Metadata Administrator", Description = @"Data Modelar", InternalId = "native://DN=cn=BPM:0002,ou=BPM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=BPM:0003,ou=BPM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "BPM:0003", ProductType = "BPM", Name = @"Essbase Studio Data Source Administrator", Description = @"Data Source Administrator", InternalId = "native://DN=cn=BPM:0003,ou=BPM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=BPM:0004,ou=BPM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "BPM:0004", ProductType = "BPM", Name = @"Essbase Studio Viewer", Description = @"Viewer", InternalId = "native://DN=cn=BPM:0004,ou=BPM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=DiscMan:1,ou=DiscMan,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "DiscMan:1", ProductType = "DiscMan", Name = @"Disclosure Management User", Description = @"Has access to all DM documents (including Taxonomy Template) and other functionality according to ACL’s", InternalId = "native://DN=cn=DiscMan:1,ou=DiscMan,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=DiscMan:2,ou=DiscMan,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "DiscMan:2", ProductType = "DiscMan", Name = @"Disclosure Management Administrator", Description = @"Can assign ACL’s and Can use the Taxonomy Manager to register/update/etc", InternalId = "native://DN=cn=DiscMan:2,ou=DiscMan,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=EAL:1225,ou=EAL,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "EAL:1225", ProductType = "EAL", Name = @"Administrator", Description = @"Analytics Link Repository Administrator", InternalId = "native://DN=cn=EAL:1225,ou=EAL,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=EAL:1229,ou=EAL,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "EAL:1229", ProductType = "EAL", Name = @"Repository Access", Description = @"Analytics Link Repository Access", InternalId = "native://DN=cn=EAL:1229,ou=EAL,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=EALBRIDGE:1235,ou=EALBRIDGE,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "EALBRIDGE:1235", ProductType = "EALBRIDGE", Name = @"Operator", Description = @"Analytics Link Bridge Operator", InternalId = "native://DN=cn=EALBRIDGE:1235,ou=EALBRIDGE,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=EALBRIDGE:1239,ou=EALBRIDGE,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "EALBRIDGE:1239", ProductType = "EALBRIDGE", Name = @"Bridge Access", Description = @"Bridge Access", InternalId = "native://DN=cn=EALBRIDGE:1239,ou=EALBRIDGE,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=ESB:0001,ou=ESB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "ESB:0001", ProductType = "ESB", Name = @"Administrator", Description = @"Essbase Analytic Services Administrator", InternalId = "native://DN=cn=ESB:0001,ou=ESB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=ESB:0003,ou=ESB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "ESB:0003", ProductType = "ESB", Name = @"Create/Delete Application", Description = @"Essbase Analytic Services Application Creator", InternalId = "native://DN=cn=ESB:0003,ou=ESB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=ESB:0009,ou=ESB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "ESB:0009", ProductType = "ESB", Name = @"Server Access", Description = @"Essbase Analytic Services Server Access", InternalId = "native://DN=cn=ESB:0009,ou=ESB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=ESBAPP:0002,ou=ESBAPP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "ESBAPP:0002", ProductType = "ESBAPP", Name = @"Application Manager", Description = @"Essbase Analytic Services Application Manager", InternalId = "native://DN=cn=ESBAPP:0002,ou=ESBAPP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=ESBAPP:0004,ou=ESBAPP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "ESBAPP:0004", ProductType = "ESBAPP", Name = @"Database Manager", Description = @"Essbase Analytic Services Database Manager", InternalId = "native://DN=cn=ESBAPP:0004,ou=ESBAPP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=ESBAPP:0005,ou=ESBAPP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "ESBAPP:0005", ProductType = "ESBAPP", Name = @"Calc", Description = @"Essbase Analytic Services Database Calculator", InternalId = "native://DN=cn=ESBAPP:0005,ou=ESBAPP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=ESBAPP:0006,ou=ESBAPP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "ESBAPP:0006", ProductType = "ESBAPP", Name = @"Write", Description = @"Essbase Analytic Services Database Writer", InternalId = "native://DN=cn=ESBAPP:0006,ou=ESBAPP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=ESBAPP:0007,ou=ESBAPP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "ESBAPP:0007", ProductType = "ESBAPP", Name = @"Filter", Description = @"Essbase Analytic Services Database Filter User", InternalId = "native://DN=cn=ESBAPP:0007,ou=ESBAPP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=ESBAPP:0008,ou=ESBAPP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "ESBAPP:0008", ProductType = "ESBAPP", Name = @"Read", Description = @"Essbase Analytic Services Database Reader", InternalId = "native://DN=cn=ESBAPP:0008,ou=ESBAPP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=ESBAPP:0010,ou=ESBAPP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "ESBAPP:0010", ProductType = "ESBAPP", Name = @"Start/Stop Application", Description = @"Essbase Analytic Services Start/Stop Application", InternalId = "native://DN=cn=ESBAPP:0010,ou=ESBAPP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FCC:1,ou=FCC,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FCC:1", ProductType = "FCC", Name = @"Close Administrator", Description = @"Close Administrator", InternalId = "native://DN=cn=FCC:1,ou=FCC,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FCC:10,ou=FCC,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FCC:10", ProductType = "FCC", Name = @"Close Manager", Description = @"Close Manager", InternalId = "native://DN=cn=FCC:10,ou=FCC,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FCC:11,ou=FCC,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FCC:11", ProductType = "FCC", Name = @"Account Reconciliation Manager", Description = @"Account Reconciliation Manager", InternalId = "native://DN=cn=FCC:11,ou=FCC,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FCC:12,ou=FCC,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FCC:12", ProductType = "FCC", Name = @"Supplemental Data Administrator", Description = @"Supplemental Data Administrator", InternalId = "native://DN=cn=FCC:12,ou=FCC,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FCC:13,ou=FCC,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FCC:13", ProductType = "FCC", Name = @"Supplemental Data Power User", Description = @"Supplemental Data Power User", InternalId = "native://DN=cn=FCC:13,ou=FCC,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FCC:14,ou=FCC,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FCC:14", ProductType = "FCC", Name = @"Supplemental Data Dimension Editor", Description = @"Supplemental Data Dimension Editor", InternalId = "native://DN=cn=FCC:14,ou=FCC,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FCC:15,ou=FCC,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FCC:15", ProductType = "FCC", Name = @"Supplemental Data User", Description = @"Supplemental Data User", InternalId = "native://DN=cn=FCC:15,ou=FCC,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FCC:16,ou=FCC,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FCC:16", ProductType = "FCC", Name = @"Supplemental Data Drill Through User", Description = @"Supplemental Data Drill Through User", InternalId = "native://DN=cn=FCC:16,ou=FCC,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FCC:17,ou=FCC,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FCC:17", ProductType = "FCC", Name = @"Supplemental Data Report Designer", Description = @"Supplemental Data Report Designer", InternalId = "native://DN=cn=FCC:17,ou=FCC,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FCC:18,ou=FCC,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FCC:18", ProductType = "FCC", Name = @"Supplemental Data Manager", Description = @"Supplemental Data Manager", InternalId = "native://DN=cn=FCC:18,ou=FCC,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FCC:19,ou=FCC,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FCC:19", ProductType = "FCC", Name = @"Close Report Designer", Description = @"Close Report Designer", InternalId = "native://DN=cn=FCC:19,ou=FCC,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FCC:2,ou=FCC,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FCC:2", ProductType = "FCC", Name = @"Close Power User", Description = @"Close Power User", InternalId = "native://DN=cn=FCC:2,ou=FCC,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FCC:20,ou=FCC,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FCC:20", ProductType = "FCC", Name = @"Reconciliation Report Designer", Description = @"Reconciliation Report Designer", InternalId = "native://DN=cn=FCC:20,ou=FCC,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FCC:3,ou=FCC,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FCC:3", ProductType = "FCC", Name = @"Close User", Description = @"Close User", InternalId = "native://DN=cn=FCC:3,ou=FCC,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FCC:4,ou=FCC,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FCC:4", ProductType = "FCC", Name = @"Reconciliation Administrator", Description = @"Reconciliation Administrator", InternalId = "native://DN=cn=FCC:4,ou=FCC,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FCC:5,ou=FCC,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FCC:5", ProductType = "FCC", Name = @"Reconciliation Power User", Description = @"Reconciliation Power User", InternalId = "native://DN=cn=FCC:5,ou=FCC,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FCC:6,ou=FCC,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FCC:6", ProductType = "FCC", Name = @"Reconciliation Commentator", Description = @"Reconciliation Commentator", InternalId = "native://DN=cn=FCC:6,ou=FCC,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FCC:7,ou=FCC,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FCC:7", ProductType = "FCC", Name = @"Reconciliation Preparer", Description = @"Reconciliation Preparer", InternalId = "native://DN=cn=FCC:7,ou=FCC,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FCC:8,ou=FCC,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FCC:8", ProductType = "FCC", Name = @"Reconciliation Reviewer", Description = @"Reconciliation Reviewer", InternalId = "native://DN=cn=FCC:8,ou=FCC,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FCC:9,ou=FCC,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FCC:9", ProductType = "FCC", Name = @"Reconciliation Viewer", Description = @"Reconciliation Viewer", InternalId = "native://DN=cn=FCC:9,ou=FCC,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FDM:1,ou=AIF,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FDM:1", ProductType = "AIF", Name = @"Administrator", Description = @"Administrator", InternalId = "native://DN=cn=FDM:1,ou=AIF,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FDM:1,ou=FDM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FDM:1", ProductType = "FDM", Name = @"Administrator", Description = @"Administrator", InternalId = "native://DN=cn=FDM:1,ou=FDM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FDM:2,ou=FDM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FDM:2", ProductType = "FDM", Name = @"Intermediate 2", Description = @"Intermediate 2", InternalId = "native://DN=cn=FDM:2,ou=FDM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FDM:3,ou=FDM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FDM:3", ProductType = "FDM", Name = @"Intermediate 3", Description = @"Intermediate 3", InternalId = "native://DN=cn=FDM:3,ou=FDM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FDM:305,ou=FDM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FDM:305", ProductType = "FDM", Name = @"Basic Reviewer And Submitter", Description = @"Basic Reviewer And Submitter", InternalId = "native://DN=cn=FDM:305,ou=FDM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FDM:310,ou=FDM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FDM:310", ProductType = "FDM", Name = @"Basic Reviewer", Description = @"Basic Reviewer", InternalId = "native://DN=cn=FDM:310,ou=FDM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FDM:4,ou=FDM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FDM:4", ProductType = "FDM", Name = @"Intermediate 4", Description = @"Intermediate 4", InternalId = "native://DN=cn=FDM:4,ou=FDM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FDM:5,ou=FDM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FDM:5", ProductType = "FDM", Name = @"Intermediate 5", Description = @"Intermediate 5", InternalId = "native://DN=cn=FDM:5,ou=FDM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FDM:502,ou=AIF,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FDM:502", ProductType = "AIF", Name = @"Create Integration", Description = @"Create Integration", InternalId = "native://DN=cn=FDM:502,ou=AIF,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FDM:503,ou=AIF,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FDM:503", ProductType = "AIF", Name = @"Run Integration", Description = @"Run Integration", InternalId = "native://DN=cn=FDM:503,ou=AIF,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FDM:504,ou=AIF,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FDM:504", ProductType = "AIF", Name = @"Drill Through", Description = @"Drill Through", InternalId = "native://DN=cn=FDM:504,ou=AIF,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FDM:504,ou=FDM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FDM:504", ProductType = "FDM", Name = @"Drill Through", Description = @"Drill Through", InternalId = "native://DN=cn=FDM:504,ou=FDM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FDM:506,ou=AIF,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FDM:506", ProductType = "AIF", Name = @"HR Integration", Description = @"Create and Run HR Integration", InternalId = "native://DN=cn=FDM:506,ou=AIF,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FDM:507,ou=AIF,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FDM:507", ProductType = "AIF", Name = @"Intermediate 2", Description = @"Intermediate 2", InternalId = "native://DN=cn=FDM:507,ou=AIF,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FDM:508,ou=AIF,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FDM:508", ProductType = "AIF", Name = @"Intermediate 3", Description = @"Intermediate 3", InternalId = "native://DN=cn=FDM:508,ou=AIF,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FDM:509,ou=AIF,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FDM:509", ProductType = "AIF", Name = @"Intermediate 4", Description = @"Intermediate 4", InternalId = "native://DN=cn=FDM:509,ou=AIF,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FDM:510,ou=AIF,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FDM:510", ProductType = "AIF", Name = @"Intermediate 5", Description = @"Intermediate 5", InternalId = "native://DN=cn=FDM:510,ou=AIF,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FDM:511,ou=AIF,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FDM:511", ProductType = "AIF", Name = @"Intermediate 6", Description = @"Intermediate 6", InternalId = "native://DN=cn=FDM:511,ou=AIF,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FDM:512,ou=AIF,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FDM:512", ProductType = "AIF", Name = @"Intermediate 7", Description = @"Intermediate 7", InternalId = "native://DN=cn=FDM:512,ou=AIF,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FDM:513,ou=AIF,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FDM:513", ProductType = "AIF", Name = @"Intermediate 8", Description = @"Intermediate 8", InternalId = "native://DN=cn=FDM:513,ou=AIF,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FDM:514,ou=AIF,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FDM:514", ProductType = "AIF", Name = @"Intermediate 9", Description = @"Intermediate 9", InternalId = "native://DN=cn=FDM:514,ou=AIF,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FDM:6,ou=FDM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FDM:6", ProductType = "FDM", Name = @"Intermediate 6", Description = @"Intermediate 6", InternalId = "native://DN=cn=FDM:6,ou=FDM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FDM:7,ou=FDM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FDM:7", ProductType = "FDM", Name = @"Intermediate 7", Description = @"Intermediate 7", InternalId = "native://DN=cn=FDM:7,ou=FDM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FDM:8,ou=FDM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FDM:8", ProductType = "FDM", Name = @"Intermediate 8", Description = @"Intermediate 8", InternalId = "native://DN=cn=FDM:8,ou=FDM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=FDM:9,ou=FDM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "FDM:9", ProductType = "FDM", Name = @"Intermediate 9", Description = @"Intermediate 9", InternalId = "native://DN=cn=FDM:9,ou=FDM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HAVA:000000f546a526ee-0000-097f-0ad722a0,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HAVA:000000f546a526ee-0000-097f-0ad722a0", ProductType = "HAVA", Name = @"Trusted Application", Description = @"System role supporting credentialed client-server communication of OCE files.", InternalId = "native://DN=cn=HAVA:000000f546a526ee-0000-097f-0ad722a0,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HAVA:000000f6667e354f-0000-0927-0ad50130,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HAVA:000000f6667e354f-0000-0927-0ad50130", ProductType = "HAVA", Name = @"Viewer", Description = @"Review content in the Workspace View module.", InternalId = "native://DN=cn=HAVA:000000f6667e354f-0000-0927-0ad50130,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HAVA:000000f6667e7da2-0000-0927-0ad50130,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HAVA:000000f6667e7da2-0000-0927-0ad50130", ProductType = "HAVA", Name = @"Favorites Distributor", Description = @"Access the Favorites Manager interface, used to distribute content.", InternalId = "native://DN=cn=HAVA:000000f6667e7da2-0000-0927-0ad50130,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HAVA:000000fdba302af3-0001-0b56-0ad72247,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HAVA:000000fdba302af3-0001-0b56-0ad72247", ProductType = "HAVA", Name = @"Personal Page Editor", Description = @"Access the Personal Page interface, used to customize Personal Pages.", InternalId = "native://DN=cn=HAVA:000000fdba302af3-0001-0b56-0ad72247,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HAVA:00000101baaaf408-0001-083d-ac1b10de,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HAVA:00000101baaaf408-0001-083d-ac1b10de", ProductType = "HAVA", Name = @"Smart Form Publisher", Description = @"Load custom forms for programs that prompt job runners.", InternalId = "native://DN=cn=HAVA:00000101baaaf408-0001-083d-ac1b10de,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HAVA:0000010284fe764f-0000-10d4-ac1b10af,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HAVA:0000010284fe764f-0000-10d4-ac1b10af", ProductType = "HAVA", Name = @"Report Designer", Description = @"Create and distribute new reporting content.", InternalId = "native://DN=cn=HAVA:0000010284fe764f-0000-10d4-ac1b10af,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HAVA:0000010285065ff9-0000-10d4-ac1b10af,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HAVA:0000010285065ff9-0000-10d4-ac1b10af", ProductType = "HAVA", Name = @"Data Editor", Description = @"Write back changed Web Analysis data values to Analytic Services.", InternalId = "native://DN=cn=HAVA:0000010285065ff9-0000-10d4-ac1b10af,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HAVA:00000102850a3601-0000-10d4-ac1b10af,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HAVA:00000102850a3601-0000-10d4-ac1b10af", ProductType = "HAVA", Name = @"Personal Parameter Editor", Description = @"Define Point of View, Personal Variables and other Personal Parameters", InternalId = "native://DN=cn=HAVA:00000102850a3601-0000-10d4-ac1b10af,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HAVA:0000011ed1cd5c8f-0000-4dc0-0a8f1415,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HAVA:0000011ed1cd5c8f-0000-4dc0-0a8f1415", ProductType = "HAVA", Name = @"IR HTML Viewer", Description = @"Access to IR documents in HTML", InternalId = "native://DN=cn=HAVA:0000011ed1cd5c8f-0000-4dc0-0a8f1415,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HAVA:0000011ed1cf2e7a-0000-4dc0-0a8f1415,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HAVA:0000011ed1cf2e7a-0000-4dc0-0a8f1415", ProductType = "HAVA", Name = @"IR WebClient Viewer", Description = @"Access to IR document in IR WebClient", InternalId = "native://DN=cn=HAVA:0000011ed1cf2e7a-0000-4dc0-0a8f1415,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HAVA:0ad7030e-0000-06ab-000000eb95531eec,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HAVA:0ad7030e-0000-06ab-000000eb95531eec", ProductType = "HAVA", Name = @"Job Runner", Description = @"Review public job parameters and run jobs using customized data.", InternalId = "native://DN=cn=HAVA:0ad7030e-0000-06ab-000000eb95531eec,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HAVA:0ad7030e-0000-0741-000000eb95be09f5,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HAVA:0ad7030e-0000-0741-000000eb95be09f5", ProductType = "HAVA", Name = @"Personal Page Publisher", Description = @"Distribute Personal Pages to other repository users.", InternalId = "native://DN=cn=HAVA:0ad7030e-0000-0741-000000eb95be09f5,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HAVA:0ad7030e-0000-0741-000000eb95c08d26,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HAVA:0ad7030e-0000-0741-000000eb95c08d26", ProductType = "HAVA", Name = @"Job Publisher", Description = @"Modify SQR Production Reporting files and output and distribute other content.", InternalId = "native://DN=cn=HAVA:0ad7030e-0000-0741-000000eb95c08d26,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HAVA:0ad7030e-0000-0741-000000eb95c23f2c,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HAVA:0ad7030e-0000-0741-000000eb95c23f2c", ProductType = "HAVA", Name = @"Job Manager", Description = @"Manage output directories and printer locations, and modify and distribute content.", InternalId = "native://DN=cn=HAVA:0ad7030e-0000-0741-000000eb95c23f2c,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HAVA:0ad7030e-0000-0741-000000eb95c6c295,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HAVA:0ad7030e-0000-0741-000000eb95c6c295", ProductType = "HAVA", Name = @"Scheduler", Description = @"Access the Schedule module to schedule defined jobs and batches.", InternalId = "native://DN=cn=HAVA:0ad7030e-0000-0741-000000eb95c6c295,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HAVA:0ad7030e-0000-0741-000000eb95ca423f,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HAVA:0ad7030e-0000-0741-000000eb95ca423f", ProductType = "HAVA", Name = @"Schedule Manager", Description = @"Create and manage all events, calendars, public parameters, and physical resources.", InternalId = "native://DN=cn=HAVA:0ad7030e-0000-0741-000000eb95ca423f,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HAVA:0ad7030e-0000-07b1-000000eb96bfd765,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HAVA:0ad7030e-0000-07b1-000000eb96bfd765", ProductType = "HAVA", Name = @"Data Source Publisher", Description = @"Distribute data source connectivity files to other repository users.", InternalId = "native://DN=cn=HAVA:0ad7030e-0000-07b1-000000eb96bfd765,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HAVA:0ad72219-0001-0e85-000000ef77080c0e,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HAVA:0ad72219-0001-0e85-000000ef77080c0e", ProductType = "HAVA", Name = @"Interactive Reporting Viewer", Description = @"Review and print static Interactive Reporting content.", InternalId = "native://DN=cn=HAVA:0ad72219-0001-0e85-000000ef77080c0e,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HAVA:0ad72237-0038-0d59-000000e4d26d0855,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HAVA:0ad72237-0038-0d59-000000e4d26d0855", ProductType = "HAVA", Name = @"Reporting and Analysis Global Administrator", Description = @"Universal implicit access to all resources and functionality.", InternalId = "native://DN=cn=HAVA:0ad72237-0038-0d59-000000e4d26d0855,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HAVA:0ad72237-003a-0d59-000000e4d26d0855,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HAVA:0ad72237-003a-0d59-000000e4d26d0855", ProductType = "HAVA", Name = @"Reporting and Analysis Administrator", Description = @"Access Administrate and Impact Management modules. Conditional access to all resources.", InternalId = "native://DN=cn=HAVA:0ad72237-003a-0d59-000000e4d26d0855,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HAVA:0ad72262-0000-0f5a-000000ea5598b293,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HAVA:0ad72262-0000-0f5a-000000ea5598b293", ProductType = "HAVA", Name = @"Explorer", Description = @"Access the Explore module. List and access repository content.", InternalId = "native://DN=cn=HAVA:0ad72262-0000-0f5a-000000ea5598b293,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HAVA:0ad72262-0000-0f5a-000000ea55995559,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HAVA:0ad72262-0000-0f5a-000000ea55995559", ProductType = "HAVA", Name = @"Content Publisher", Description = @"Create books and batches. Modify and distribute content to repository users.", InternalId = "native://DN=cn=HAVA:0ad72262-0000-0f5a-000000ea55995559,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HAVA:0ad72262-0000-0fb6-000000ebd6f20ac8,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HAVA:0ad72262-0000-0fb6-000000ebd6f20ac8", ProductType = "HAVA", Name = @"Analyst", Description = @"Use full analytic and reporting functionality set.", InternalId = "native://DN=cn=HAVA:0ad72262-0000-0fb6-000000ebd6f20ac8,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HAVA:0ad72262-0001-0f0c-000000eeb76a5b15,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HAVA:0ad72262-0001-0f0c-000000eeb76a5b15", ProductType = "HAVA", Name = @"Content Manager", Description = @"Manage all published repository content.", InternalId = "native://DN=cn=HAVA:0ad72262-0001-0f0c-000000eeb76a5b15,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HAVA:0ad72262-0001-0fb6-000000ebd6f183c8,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HAVA:0ad72262-0001-0fb6-000000ebd6f183c8", ProductType = "HAVA", Name = @"Dynamic Viewer", Description = @"Review, print and re-query static Interactive Reporting content.", InternalId = "native://DN=cn=HAVA:0ad72262-0001-0fb6-000000ebd6f183c8,ou=HAVA,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HBR:0001,ou=HBR,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HBR:0001", ProductType = "HBR", Name = @"Administrator", Description = @"Administrator", InternalId = "native://DN=cn=HBR:0001,ou=HBR,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HBR:0002,ou=HBR,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HBR:0002", ProductType = "HBR", Name = @"Interactive User", Description = @"Interactive User", InternalId = "native://DN=cn=HBR:0002,ou=HBR,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HBR:0003,ou=HBR,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HBR:0003", ProductType = "HBR", Name = @"Basic User", Description = @"Basic User", InternalId = "native://DN=cn=HBR:0003,ou=HBR,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:0,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:0", ProductType = "HFM", Name = @"Load System", Description = @"Load System", InternalId = "native://DN=cn=HFM:0,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:1,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:1", ProductType = "HFM", Name = @"Read Journals", Description = @"Read Journals", InternalId = "native://DN=cn=HFM:1,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:-1,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:-1", ProductType = "HFM", Name = @"Default", Description = @"Default", InternalId = "native://DN=cn=HFM:-1,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:10,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:10", ProductType = "HFM", Name = @"Reviewer 1", Description = @"Reviewer 1", InternalId = "native://DN=cn=HFM:10,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:11,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:11", ProductType = "HFM", Name = @"Reviewer 2", Description = @"Reviewer 2", InternalId = "native://DN=cn=HFM:11,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:12,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:12", ProductType = "HFM", Name = @"Reviewer 3", Description = @"Reviewer 3", InternalId = "native://DN=cn=HFM:12,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:13,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:13", ProductType = "HFM", Name = @"Reviewer 4", Description = @"Reviewer 4", InternalId = "native://DN=cn=HFM:13,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:1313,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:1313", ProductType = "HFM", Name = @"Manage Models", Description = @"Manage Models", InternalId = "native://DN=cn=HFM:1313,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:14,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:14", ProductType = "HFM", Name = @"Reviewer 5", Description = @"Reviewer 5", InternalId = "native://DN=cn=HFM:14,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:15,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:15", ProductType = "HFM", Name = @"Reviewer 6", Description = @"Reviewer 6", InternalId = "native://DN=cn=HFM:15,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:16,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:16", ProductType = "HFM", Name = @"Reviewer 7", Description = @"Reviewer 7", InternalId = "native://DN=cn=HFM:16,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:17,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:17", ProductType = "HFM", Name = @"Reviewer 8", Description = @"Reviewer 8", InternalId = "native://DN=cn=HFM:17,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:18,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:18", ProductType = "HFM", Name = @"Reviewer 9", Description = @"Reviewer 9", InternalId = "native://DN=cn=HFM:18,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:19,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:19", ProductType = "HFM", Name = @"Reviewer 10", Description = @"Reviewer 10", InternalId = "native://DN=cn=HFM:19,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:2,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:2", ProductType = "HFM", Name = @"Create Journals", Description = @"Create Journals", InternalId = "native://DN=cn=HFM:2,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:-2,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:-2", ProductType = "HFM", Name = @"Application Administrator", Description = @"Application Administrator", InternalId = "native://DN=cn=HFM:-2,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:20,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:20", ProductType = "HFM", Name = @"Submitter", Description = @"Submitter", InternalId = "native://DN=cn=HFM:20,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:22,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:22", ProductType = "HFM", Name = @"Lock Data", Description = @"Lock Data", InternalId = "native://DN=cn=HFM:22,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:23,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:23", ProductType = "HFM", Name = @"Unlock Data", Description = @"Unlock Data", InternalId = "native://DN=cn=HFM:23,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:24,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:24", ProductType = "HFM", Name = @"Consolidate", Description = @"Consolidate", InternalId = "native://DN=cn=HFM:24,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:25,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:25", ProductType = "HFM", Name = @"Consolidate All", Description = @"Consolidate All", InternalId = "native://DN=cn=HFM:25,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:26,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:26", ProductType = "HFM", Name = @"Run Allocation", Description = @"Run Allocation", InternalId = "native://DN=cn=HFM:26,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:27,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:27", ProductType = "HFM", Name = @"Manage Data Entry Forms", Description = @"Manage Data Entry Forms", InternalId = "native://DN=cn=HFM:27,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:28,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:28", ProductType = "HFM", Name = @"Save System Report On Server", Description = @"Save System Report On Server", InternalId = "native://DN=cn=HFM:28,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:29,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:29", ProductType = "HFM", Name = @"Reserved", Description = @"Reserved", InternalId = "native://DN=cn=HFM:29,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:3,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:3", ProductType = "HFM", Name = @"Create Unbalanced Journals", Description = @"Create Unbalanced Journals", InternalId = "native://DN=cn=HFM:3,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:30,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:30", ProductType = "HFM", Name = @"Load Excel Data", Description = @"Load Excel Data", InternalId = "native://DN=cn=HFM:30,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:31,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:31", ProductType = "HFM", Name = @"Inter-Company Transaction Admin", Description = @"Inter-Company Transaction Admin", InternalId = "native://DN=cn=HFM:31,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:32,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:32", ProductType = "HFM", Name = @"Inter-Company Transaction User", Description = @"Inter-Company Transaction User", InternalId = "native://DN=cn=HFM:32,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:33,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:33", ProductType = "HFM", Name = @"Inter-Company Transaction Match Template", Description = @"Inter-Company Transaction Match Template", InternalId = "native://DN=cn=HFM:33,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:34,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:34", ProductType = "HFM", Name = @"Inter-Company Transaction Auto Match by Account", Description = @"Inter-Company Transaction Auto Match by Account", InternalId = "native://DN=cn=HFM:34,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:35,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:35", ProductType = "HFM", Name = @"Inter-Company Transaction Auto Match by ID", Description = @"Inter-Company Transaction Auto Match by ID", InternalId = "native://DN=cn=HFM:35,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:36,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:36", ProductType = "HFM", Name = @"Inter-Company Transaction Manual Match with Tolerance", Description = @"Inter-Company Transaction Manual Match with Tolerance", InternalId = "native://DN=cn=HFM:36,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:37,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:37", ProductType = "HFM", Name = @"Inter-Company Transaction Manual Match", Description = @"Inter-Company Transaction Manual Match", InternalId = "native://DN=cn=HFM:37,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:38,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:38", ProductType = "HFM", Name = @"Inter-Company Transaction Unmatch", Description = @"Inter-Company Transaction Unmatch", InternalId = "native://DN=cn=HFM:38,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:39,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:39", ProductType = "HFM", Name = @"Inter-Company Transaction Post/Unpost", Description = @"Inter-Company Transaction Post/Unpost", InternalId = "native://DN=cn=HFM:39,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:4,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:4", ProductType = "HFM", Name = @"Approve Journals", Description = @"Approve Journals", InternalId = "native://DN=cn=HFM:4,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:40,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:40", ProductType = "HFM", Name = @"Consolidate All with Data", Description = @"Consolidate All with Data", InternalId = "native://DN=cn=HFM:40,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:41,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:41", ProductType = "HFM", Name = @"Enable write back in Web Grid", Description = @"Enable write back in Web Grid", InternalId = "native://DN=cn=HFM:41,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:42,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:42", ProductType = "HFM", Name = @"Database Management", Description = @"Database Management", InternalId = "native://DN=cn=HFM:42,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:43,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:43", ProductType = "HFM", Name = @"Manage Ownership", Description = @"Manage Ownership", InternalId = "native://DN=cn=HFM:43,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:44,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:44", ProductType = "HFM", Name = @"Advanced User", Description = @"Advanced User", InternalId = "native://DN=cn=HFM:44,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:46,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:46", ProductType = "HFM", Name = @"Manage Custom Documents", Description = @"Manage Custom Documents", InternalId = "native://DN=cn=HFM:46,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:47,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:47", ProductType = "HFM", Name = @"Receive Email Alerts for Process Control", Description = @"Receive Email Alerts for Process Control", InternalId = "native://DN=cn=HFM:47,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:48,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:48", ProductType = "HFM", Name = @"Receive Email Alerts for Intercompany", Description = @"Receive Email Alerts for Intercompany", InternalId = "native://DN=cn=HFM:48,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:49,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:49", ProductType = "HFM", Name = @"Data Form Write Back from Excel", Description = @"Data Form Write Back from Excel", InternalId = "native://DN=cn=HFM:49,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:5,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:5", ProductType = "HFM", Name = @"Post Journals", Description = @"Post Journals", InternalId = "native://DN=cn=HFM:5,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:53,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:53", ProductType = "HFM", Name = @"Extended Analytics", Description = @"Extended Analytics", InternalId = "native://DN=cn=HFM:53,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:55,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:55", ProductType = "HFM", Name = @"Rules Administrator", Description = @"Rules Administrator", InternalId = "native://DN=cn=HFM:55,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:56,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:56", ProductType = "HFM", Name = @"Rules Designer", Description = @"Rules Designer", InternalId = "native://DN=cn=HFM:56,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:57,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:57", ProductType = "HFM", Name = @"Rules Viewer", Description = @"Rules Viewer", InternalId = "native://DN=cn=HFM:57,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:58,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:58", ProductType = "HFM", Name = @"Run EquityPickUp", Description = @"Run EquityPickUp", InternalId = "native://DN=cn=HFM:58,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:59,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:59", ProductType = "HFM", Name = @"View Task Audit", Description = @"Allows non-admin users access to the HFM task audit trail screen", InternalId = "native://DN=cn=HFM:59,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:6,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:6", ProductType = "HFM", Name = @"Manage Templates", Description = @"Manage Templates", InternalId = "native://DN=cn=HFM:6,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:60,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:60", ProductType = "HFM", Name = @"View Data Audit", Description = @"Allows non-admin users access to the HFM data audit screen", InternalId = "native://DN=cn=HFM:60,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:61,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:61", ProductType = "HFM", Name = @"Dashboard Viewer", Description = @"Controls access to Oracle Financial Management Analytics Dashboard application menu", InternalId = "native://DN=cn=HFM:61,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:7,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:7", ProductType = "HFM", Name = @"Generate Recurring", Description = @"Generate Recurring", InternalId = "native://DN=cn=HFM:7,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:8,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:8", ProductType = "HFM", Name = @"Journals Administrator", Description = @"Journals Administrator", InternalId = "native://DN=cn=HFM:8,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HFM:9,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HFM:9", ProductType = "HFM", Name = @"Review Supervisor", Description = @"Review Supervisor", InternalId = "native://DN=cn=HFM:9,ou=HFM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HP:0001,ou=HP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HP:0001", ProductType = "HP", Name = @"Planner", Description = @"Planner", InternalId = "native://DN=cn=HP:0001,ou=HP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HP:0002,ou=HP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HP:0002", ProductType = "HP", Name = @"Interactive User", Description = @"Interactive User", InternalId = "native://DN=cn=HP:0002,ou=HP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HP:0003,ou=HP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HP:0003", ProductType = "HP", Name = @"Administrator", Description = @"Administrator", InternalId = "native://DN=cn=HP:0003,ou=HP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HP:0004,ou=HP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HP:0004", ProductType = "HP", Name = @"View User", Description = @"View User", InternalId = "native://DN=cn=HP:0004,ou=HP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HP:0006,ou=HP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HP:0006", ProductType = "HP", Name = @"Mass Allocation", Description = @"Mass Allocation", InternalId = "native://DN=cn=HP:0006,ou=HP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HP:0007,ou=HP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HP:0007", ProductType = "HP", Name = @"Essbase Write Access", Description = @"Essbase Write Access", InternalId = "native://DN=cn=HP:0007,ou=HP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HP:0010,ou=HP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HP:0010", ProductType = "HP", Name = @"Approvals Administrator", Description = @"Controls the Planning Approvals process and can perform actions on planning units to which they have write access. This role comprises the Approvals Ownership Assigner, Approvals Process Designer, and Approvals Supervisor roles of Planning.", InternalId = "native://DN=cn=HP:0010,ou=HP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HP:0011,ou=HP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HP:0011", ProductType = "HP", Name = @"Approvals Ownership Assigner", Description = @"Performs the tasks that a Planner role can perform plus, for any member of the planning unit hierarchy to which they have write access, they can assign owners, assign reviewers, and specify users to be notified.", InternalId = "native://DN=cn=HP:0011,ou=HP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HP:0012,ou=HP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HP:0012", ProductType = "HP", Name = @"Approvals Process Designer", Description = @"Performs the tasks that can be performed with the Planner role and Approvals Ownership Assigner role, plus, for any member of the planning unit hierarchy to which they have write access, they can change the secondary dimensions and members for the Entities to which they have write access, change the scenario and version assignment for a planning unit hierarchy, edit data validation rules for data forms to which they have access.", InternalId = "native://DN=cn=HP:0012,ou=HP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HP:0013,ou=HP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HP:0013", ProductType = "HP", Name = @"Approvals Supervisor", Description = @"For any member of the planning unit hierarchy to which they have write access, they can stop and start a planning unit and take any action on a planning unit. Users with this role can perform the preceding actions even if they do not own the planning unit. However, they cannot change any data in a planning unit unless they own it.", InternalId = "native://DN=cn=HP:0013,ou=HP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HP:0014,ou=HP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HP:0014", ProductType = "HP", Name = @"Task List Access Manager", Description = @"Assigns tasks to other users", InternalId = "native://DN=cn=HP:0014,ou=HP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HP:0015,ou=HP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HP:0015", ProductType = "HP", Name = @"Ad Hoc User", Description = @"Views and modifies Smart Slices and performs ad hoc operations.", InternalId = "native://DN=cn=HP:0015,ou=HP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HP:0016,ou=HP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HP:0016", ProductType = "HP", Name = @"Ad Hoc Grid Creator", Description = @"Performs the tasks that an Ad Hoc User can perform, plus creates and saves Smart Slices.", InternalId = "native://DN=cn=HP:0016,ou=HP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HP:0017,ou=HP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HP:0017", ProductType = "HP", Name = @"Ad Hoc Read Only User", Description = @"Performs the tasks that an Ad Hoc User can perform in read Only mode", InternalId = "native://DN=cn=HP:0017,ou=HP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HP:0018,ou=HP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HP:0018", ProductType = "HP", Name = @"Copy Decision Package ", Description = @"Allows a user to perform copy decision package operation for decision package enabled application", InternalId = "native://DN=cn=HP:0018,ou=HP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HPM:hpm_administrator_uuid,ou=HPM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HPM:hpm_administrator_uuid", ProductType = "HPM", Name = @"Administrator", Description = @"Role that gives administrator privileges", InternalId = "native://DN=cn=HPM:hpm_administrator_uuid,ou=HPM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HPM:hpm_interactiveuser_uuid,ou=HPM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HPM:hpm_interactiveuser_uuid", ProductType = "HPM", Name = @"Interactive User", Description = @"Role that gives Interactive User privileges", InternalId = "native://DN=cn=HPM:hpm_interactiveuser_uuid,ou=HPM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HPM:hpm_poweruser_uuid,ou=HPM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HPM:hpm_poweruser_uuid", ProductType = "HPM", Name = @"Power User", Description = @"Role that gives Power User privileges", InternalId = "native://DN=cn=HPM:hpm_poweruser_uuid,ou=HPM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HPM:hpm_viewuser_uuid,ou=HPM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HPM:hpm_viewuser_uuid", ProductType = "HPM", Name = @"View User", Description = @"Role that gives View User privileges", InternalId = "native://DN=cn=HPM:hpm_viewuser_uuid,ou=HPM,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HPS:0001,ou=HPS,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HPS:0001", ProductType = "HPS", Name = @"Power Manager", Description = @"Privilege for performing security administration (Administrator).", InternalId = "native://DN=cn=HPS:0001,ou=HPS,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HPS:0002,ou=HPS,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HPS:0002", ProductType = "HPS", Name = @"Interactive", Description = @"Privilege for performing business object maintenance (Designer).", InternalId = "native://DN=cn=HPS:0002,ou=HPS,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HPS:0003,ou=HPS,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HPS:0003", ProductType = "HPS", Name = @"Basic", Description = @"Regular or typical end-user access privilege (User).", InternalId = "native://DN=cn=HPS:0003,ou=HPS,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HSF:0001,ou=HSF,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HSF:0001", ProductType = "HSF", Name = @"Administrator", Description = @"Administrator", InternalId = "native://DN=cn=HSF:0001,ou=HSF,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HSF:0002,ou=HSF,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HSF:0002", ProductType = "HSF", Name = @"Interactive User", Description = @"Interactive User", InternalId = "native://DN=cn=HSF:0002,ou=HSF,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HSF:0003,ou=HSF,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HSF:0003", ProductType = "HSF", Name = @"Basic User", Description = @"Basic User", InternalId = "native://DN=cn=HSF:0003,ou=HSF,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HSF:0004,ou=HSF,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HSF:0004", ProductType = "HSF", Name = @"View User", Description = @"View User", InternalId = "native://DN=cn=HSF:0004,ou=HSF,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HUB:1,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HUB:1", ProductType = "HUB", Name = @"Administrator", Description = @"Administrators have complete and unrestricted access", InternalId = "native://DN=cn=HUB:1,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HUB:10,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HUB:10", ProductType = "HUB", Name = @"Financial Management Application Creator", Description = @"Can create/deploy application views in Financial Management.", InternalId = "native://DN=cn=HUB:10,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HUB:11,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HUB:11", ProductType = "HUB", Name = @"Planning Application Creator", Description = @"Can create/deploy application views in Planning.", InternalId = "native://DN=cn=HUB:11,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HUB:12,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HUB:12", ProductType = "HUB", Name = @"Essbase Application Creator", Description = @"Can create/deploy application views in Essbase.", InternalId = "native://DN=cn=HUB:12,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HUB:16,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HUB:16", ProductType = "HUB", Name = @"Profitability Application Creator", Description = @"Ability to create and deploy Profitability applications within the EPMA framework", InternalId = "native://DN=cn=HUB:16,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HUB:17,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HUB:17", ProductType = "HUB", Name = @"Calculation Manager Administrator", Description = @"Ability to create, update, delete Rules Calculation objects in any Hyperion Financial Management or Planning application view available in EPMA.  Additional ability to re-define launch access rights per the rules and rules set within any Planning application view", InternalId = "native://DN=cn=HUB:17,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HUB:18,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HUB:18", ProductType = "HUB", Name = @"Financial Management Calculation Manager Administrator", Description = @"Ability to create, update, delete Rules Calculation objects in any Hyperion Financial Management application", InternalId = "native://DN=cn=HUB:18,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HUB:19,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HUB:19", ProductType = "HUB", Name = @"Planning Calculation Manager Administrator", Description = @"Ability to create, update, delete Rules Calculation objects in any Hyperion Planning application view available in EPMA. Ability to re-define launch access rights per rules and rules set", InternalId = "native://DN=cn=HUB:19,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HUB:2,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HUB:2", ProductType = "HUB", Name = @"Provisioning Manager", Description = @"Provisioning Managers have access on applications performing provisioning", InternalId = "native://DN=cn=HUB:2,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HUB:20,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HUB:20", ProductType = "HUB", Name = @"Manage Taskflows", Description = @"Have access to Manage Taskflows.", InternalId = "native://DN=cn=HUB:20,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HUB:21,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HUB:21", ProductType = "HUB", Name = @"Run Taskflows", Description = @"Have access to Run Taskflows.", InternalId = "native://DN=cn=HUB:21,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HUB:22,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HUB:22", ProductType = "HUB", Name = @"EPMA Administrator", Description = @"EPMA Administrators have complete and unrestricted access.", InternalId = "native://DN=cn=HUB:22,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HUB:23,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HUB:23", ProductType = "HUB", Name = @"LCM Designer", Description = @"Have access to perform Life Cycle Management export only.", InternalId = "native://DN=cn=HUB:23,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HUB:24,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HUB:24", ProductType = "HUB", Name = @"Financial Management Manager", Description = @"Can create Financial Management applications, administer Financial Management servers and applications.", InternalId = "native://DN=cn=HUB:24,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HUB:25,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HUB:25", ProductType = "HUB", Name = @"Financial Management Administrator ", Description = @"Financial Management Administrator.", InternalId = "native://DN=cn=HUB:25,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HUB:3,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HUB:3", ProductType = "HUB", Name = @"Directory Manager", Description = @"Directory Managers have access to manage Users and Groups", InternalId = "native://DN=cn=HUB:3,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HUB:4,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HUB:4", ProductType = "HUB", Name = @"Project Manager", Description = @"Project Managers have access to projects they own", InternalId = "native://DN=cn=HUB:4,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HUB:5,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HUB:5", ProductType = "HUB", Name = @"Create Integrations", Description = @"Have access to create integrations.", InternalId = "native://DN=cn=HUB:5,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HUB:6,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HUB:6", ProductType = "HUB", Name = @"Run Integrations", Description = @"Have access to run integrations.", InternalId = "native://DN=cn=HUB:6,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HUB:7,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HUB:7", ProductType = "HUB", Name = @"LCM Administrator", Description = @"Have access to perform Life Cycle Management for all applications.", InternalId = "native://DN=cn=HUB:7,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HUB:8,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HUB:8", ProductType = "HUB", Name = @"Dimension Editor", Description = @"Ability to import/create/modify dimensions.", InternalId = "native://DN=cn=HUB:8,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=HUB:9,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "HUB:9", ProductType = "HUB", Name = @"Application Creator", Description = @"Can create/deploy application views.", InternalId = "native://DN=cn=HUB:9,ou=HUB,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=IOP:1,ou=IOP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "IOP:1", ProductType = "IOP", Name = @"IOP Administrator", Description = @"Have access to all IOP administration", InternalId = "native://DN=cn=IOP:1,ou=IOP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=IOP:2,ou=IOP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "IOP:2", ProductType = "IOP", Name = @"IOP User", Description = @"Can access the IOP application", InternalId = "native://DN=cn=IOP:2,ou=IOP,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=TAX:1,ou=TAX,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "TAX:1", ProductType = "TAX", Name = @"Tax Operations Administrator", Description = @"Tax Operations Administrator", InternalId = "native://DN=cn=TAX:1,ou=TAX,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=TAX:10,ou=TAX,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "TAX:10", ProductType = "TAX", Name = @"Tax Supplemental Schedules User", Description = @"Tax Supplemental Schedules User", InternalId = "native://DN=cn=TAX:10,ou=TAX,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=TAX:11,ou=TAX,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "TAX:11", ProductType = "TAX", Name = @"Tax Supplemental Schedules Drill Through User", Description = @"Tax Supplemental Schedules Drill Through User", InternalId = "native://DN=cn=TAX:11,ou=TAX,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=TAX:12,ou=TAX,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "TAX:12", ProductType = "TAX", Name = @"Tax Supplemental Schedules", Description = @"Tax Supplemental Schedules", InternalId = "native://DN=cn=TAX:12,ou=TAX,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=TAX:2,ou=TAX,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "TAX:2", ProductType = "TAX", Name = @"Tax Operations Power User", Description = @"Tax Operations Power User", InternalId = "native://DN=cn=TAX:2,ou=TAX,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=TAX:3,ou=TAX,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "TAX:3", ProductType = "TAX", Name = @"Tax Operations User", Description = @"Tax Operations User", InternalId = "native://DN=cn=TAX:3,ou=TAX,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=TAX:4,ou=TAX,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "TAX:4", ProductType = "TAX", Name = @"Tax Operations", Description = @"Tax Operations", InternalId = "native://DN=cn=TAX:4,ou=TAX,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=TAX:5,ou=TAX,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "TAX:5", ProductType = "TAX", Name = @"Tax Operations Report Designer", Description = @"Tax Operations Report Designer", InternalId = "native://DN=cn=TAX:5,ou=TAX,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=TAX:6,ou=TAX,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "TAX:6", ProductType = "TAX", Name = @"Tax Supplemental Schedules Report Designer", Description = @"Tax Supplemental Schedules Report Designer", InternalId = "native://DN=cn=TAX:6,ou=TAX,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=TAX:7,ou=TAX,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "TAX:7", ProductType = "TAX", Name = @"Tax Supplemental Schedules Administrator", Description = @"Tax Supplemental Schedules Administrator", InternalId = "native://DN=cn=TAX:7,ou=TAX,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=TAX:8,ou=TAX,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "TAX:8", ProductType = "TAX", Name = @"Tax Supplemental Schedules Power User", Description = @"Tax Supplemental Schedules Power User", InternalId = "native://DN=cn=TAX:8,ou=TAX,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            },
            {
                "native://DN=cn=TAX:9,ou=TAX,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE",
                new SecurityRole { RoleId = "TAX:9", ProductType = "TAX", Name = @"Tax Supplemental Schedules Dimension Editor", Description = @"Tax Supplemental Schedules Dimension Editor", InternalId = "native://DN=cn=TAX:9,ou=TAX,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE" }
            }
        };
    }
}
