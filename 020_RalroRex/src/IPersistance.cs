/*
 * Declares the storage contract the program reads and writes through: snapshots, connections,
 * objects, profiles, rules, deployment packages, mappings, object history, raw SQL and indexes.
 * The generic constraints divide the work by shape. Snapshot methods take or return xContext
 * types. Single-table methods use IDataTable types, which convert to and from DataTable rows.
 * Multi-table reads use IDataSet types. Most methods end with an optional ConnectionString, so
 * callers may omit it, and several take a String[] Filters that defaults to null.
 */
using System;
using System.Collections.Generic;
using System.Data;

using RalroRex.Versions;

namespace RalroRex
{
    public interface IPersistance
    {
        // Dataset Methods
        String SaveSnapshot<T>(T xContext, String ConnectionString = "") where T : xContext;
        /// <summary>
        /// T appears only in the constraint and not in any parameter, so the compiler cannot infer
        /// it and every call must name the type argument; the same holds for the snapshot getters
        /// that follow.
        /// </summary>
        Boolean DeleteSnapshot<T>(String ContextID = "", String ConnectionString = "") where T : xContext;
        T GetSnapshot<T>(String ContextID = "", String ConnectionString = "") where T : xContext;
        T GetSnapshotByProfile<T>(String ContextID = "", String Profile = "", Boolean HasSpecialPermissions = false, String ConnectionString = "") where T : xContext;
        Guid GetSnapshotByConnection<T>(String ConnectionName, String TableSchema, String ConnectionString = "") where T : xContext;
        /// <summary>
        /// The return type is Guid?, unlike the plain Guid of GetSnapshotByConnection, so callers
        /// must handle a null result.
        /// </summary>
        Guid? GetLatestSnapshotID<T>(String ConnectionID = null, String ConnectionString = "") where T : xContext;
        /// <summary>
        /// product defaults to "TM1"; the only other non-empty string defaults in this interface
        /// are the two "All" values of GetMappings.
        /// </summary>
        List<T> GetSnapshots<T>(String Profile = "", Boolean HasSpecialPermissions = false,String product="TM1" , String ConnectionString = "") where T : xContext;
        List<T> GetConnections<T>(String Profile = "", String ConnectionString = "") where T : IDataTable;
        T GetApplicationDiagram<T>(Guid ContextID, String ConnectionString = "") where T : xContext;
        /// <summary>
        /// A call with an explicit type argument and three strings binds to this overload, with the
        /// third string taken as ConnectionString, because it needs no default filled in. Reaching
        /// the SQlQuery overload below takes a fourth argument or a named SQlQuery argument.
        /// </summary>
        T GetObject<T>(String ContextID, String ObjectID, String ConnectionString = "") where T : xObject;
        Guid GetProfileIdByName(String ProfileName, String ConnectionString = "");
        T GetObject<T>(String ContextID, String ObjectID, String SQlQuery, String ConnectionString = "") where T : xObject;
        /// <summary>
        /// The type is passed as a string and the result is the base xObject, so callers cast when
        /// they need a subtype. A GetObject call without a type argument can only bind here, since
        /// T cannot be inferred for the generic forms.
        /// </summary>
        xObject GetObject(String ContextID, String type, String ObjectID, String ConnectionString = "");
        /// <summary>
        /// Unlike most members, these three connection lookups have no ConnectionString parameter.
        /// </summary>
        T GetConnection<T>(Guid connectionId, String profile="") where T: IDataTable;
        T GetConnectionByName<T>(String name, String profile="") where T : IDataTable;
        List<T> GetProfilesByConnection<T>(Guid connectionId) where T : IDataTable;

        // SQL Select Methods
        DataSet GetDataSet(String SqlQuery, String ConnectionString = "");
        List<SearchResultObject> SearchDatabase(Guid ContextID, String SearchString, String TableSchema, String ConnectionString = "");
        List<xCompareDBObject> CompareObjects(Guid ContextID_1, Guid ContextID_2, String ObjectType, String TableSchema, String ConnectionString = "");

        // Table Object Methods (Will generate SQL dynamically based on a given type)
        String InsertObject<T>(T Obj, String TableSchema, String ConnectionString = "") where T : IDataTable;
        /// <summary>
        /// Update and Delete name the table explicitly, while InsertObject takes only the schema.
        /// </summary>
        String UpdateObject<T>(T Obj, String TableSchema, String TableName, String ConnectionString = "") where T : IDataTable;
        String DeleteObject<T>(T Obj, String TableSchema, String TableName, String ConnectionString = "") where T : IDataTable;
        List<T> GetObjects<T>(String TableSchema, String TableName, String ConnectionString = "", String[] Filters = null) where T : IDataTable;

        // Gets A Full Objects With Single Type Based Off His ID in a guid format using  The Generic-Rule Sytem.
        List<T> GetFullObjects<T>(String TableSchema, String TableName, String ConnectionString = "", String[] Filters = null, IEnumerable<Type> RelatedEntities = null) where T : IDataSet;
        
        // Dataset Methods (Will do multiple object selects to create datset objects)

        //Get Environments From Snapshot
        List<T> GetEnvironments<T>(String profile) where T : IDataSet;
        // Get Documents By Connection ID
        List<T> GetDocumentsByConnectionID<T>(String connectionID) where T : IDataSet;

        // Get Application List In a Connection
        List<T> GetConnectionFilters<T>(String connectionID) where T : IDataSet;
        List<T> GetApplicationFilters<T>(String connectionID) where T : IDataSet;

        // Get One Single Application
        List<T> GetSingleApplicationFilters<T>(String connectionID, String appName) where T : IDataSet;


        // Get Application List For TM1 Peak
        List<T> GetEnvironmentFilters<T>(String environmentID, String profile) where T : IDataSet;

        // Get Diagrams For TM1 With AppName
        List<T> GetModelDiagrams<T>(String contextID) where T : IDataSet;

        // Get Diagrams For TM1 Peak
        List<T> GetEnvironmentDiagrams<T>(String environmentID, String Profile) where T : IDataSet;

        // Get Diagrams For DB With AppName
        List<T> GetApplicationDiagrams<T>(String contextID) where T : IDataSet;  
       

        // Create And Delete Profiles And Their Settings
        String CreateProfile(String TableSchema, String ProfileTableName, String BaseProfileName, String TargetProfileName, String ConnectionString = "");
        String DeleteProfile(String TableSchema, String ProfileTableName, String ProfileName, String ConnectionString = "");
        String DeleteProfileSetting(String TableSchema, String ProfileTableName, String ProfileName, String SettingName, String ConnectionString = "");

        // Rule Methodss
        List<T> GetRuleFamily<T>(String ConnectionString = "", String RuleFamilyID = "") where T : IDataTable;
        /// <summary>
        /// The rule methods put ConnectionString first, so a positional call passes the connection
        /// string before the ID, the reverse of the order used elsewhere.
        /// </summary>
        List<T> GetRuleSet<T>(String ConnectionString = "", String RuleSetID = "", String[] Filters = null) where T : IDataTable;
        List<T> GetRules<T>(String ConnectionString = "", String RuleID = "", String[] Filters = null) where T : IDataTable;
        void DeleteRuleFamily(String RuleFamilyId, String ConnectionString = "", String[] Filters = null);

        // Deployment Package Methods
        List<T> GetDeploymentPackage<T, N>(String ConnectionString = "", String PackageID = "", String[] Filters = null) where T : IDataTable;
        /// <summary>
        /// GetDeploymentPackageList takes only the connection string. GetDeploymentPackage above
        /// has a second type argument N that its constraints leave open.
        /// </summary>
        List<T> GetDeploymentPackageList<T>(String ConnectionString = "") where T : IDataTable;
        void DeleteDeploymentPackage(String PackageID, String ConnectionString = "", String[] Filters = null);


        // History methods
        List<xObjectHistory> GetObjectHistory(Guid ConnectionID, String LogicalName, String Name, String ConnectionString = "", String[] Filters = null);

        // Mapping Methodss
        List<T> GetMappings<T>(Guid EnvironmentID, String MappingState = "All", String MappingType = "All", String profile = null, String ConnectionString = "", String[] Filters = null) where T : IDataTable;
        List<T> GetMappingsByApplication<T>(Guid EnvironmentID, Boolean IncludeDataSources = true, String profile = null, String ConnectionString = "", String[] Filters = null) where T : IDataTable;

        // Validate The Profile Of A Given User
        List<T> ValidateUserProfile<T>(String Username, String ProfileName, String ConnectionString = "") where T : IDataTable;

        /// <summary>
        /// ExecuteSQL returns a String; GetDataSet is the member that returns query rows.
        /// </summary>
        String ExecuteSQL(string sSQL = "", string ConnectionString = "");

        // SQL calls to create\drop Indexes to make querry time efficient
        Boolean CreateAllIndexes(String ConnectionString = "");
        Boolean DropAllIndexes(String ConnectionString = "");
        Boolean RebuildAllIndexes(String ConnectionString = "");
    }
}
