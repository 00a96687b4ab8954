/*
 * Declares the storage contract of the program: saving, loading and deleting snapshots for
 * xContext types, fetching single xObject instances, and table-level insert, update, delete and
 * query for IDataTable and IDataSet types. Most methods take an optional connection string
 * defaulting to empty, and many also take a profile name or string filters. IDataTable and
 * IDataSet are the row and dataset conversions that the generic methods rely on through their type
 * constraints.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using RalroRex.Versions;
using RalroRex.Common;
using RalroRex.Common.Notifications;

namespace RalroRex
{
    public interface IPersistance
    {

        /// <summary>
        /// SaveSnapshot takes a logger and returns a string; isUpdate and tablesToUpdate default to
        /// false and null, so a plain call passes only the context and the logger.
        /// </summary>
        string SaveSnapshot<T>(T xContext, IQDLogger logger, string ConnectionString = "", bool isUpdate = false, string[]tablesToUpdate = null) where T : xContext;
        bool DeleteSnapshot<T>(Guid? ContextID = null, string ConnectionString = "") where T : xContext;

        T GetSnapshot<T>(Guid? ContextID = null, string ConnectionString = "") where T : xContext;
        /// <summary>
        /// Adds a profile name and a special-permissions flag to the plain snapshot fetch.
        /// </summary>
        T GetSnapshotByProfile<T>(Guid? ContextID = null, string Profile = "", bool HasSpecialPermissions = false, string ConnectionString = "") where T : xContext;
        /// <summary>
        /// Returns a plain Guid, while GetLatestSnapshotID returns a nullable Guid?.
        /// </summary>
        Guid GetSnapshotByConnection<T>(string ConnectionName, string TableSchema, string ConnectionString = "") where T : xContext;
        Guid? GetLatestSnapshotID<T>(Guid? ConnectionID = null, string ConnectionString = "") where T : xContext;
        List<T> GetSnapshots<T>(string Profile = "", bool HasSpecialPermissions = false, string ConnectionString = "") where T : xContext;
        List<T> GetConnections<T>(string Profile = "", string ConnectionString = "") where T : IDataTable;

        T GetApplicationDiagram<T>(Guid ContextID, string ConnectionString = "") where T : xContext;

        /// <summary>
        /// There are three GetObject overloads: one typed by its generic parameter, one that also
        /// takes an SQL query string, and one untyped overload that names the type as a string and
        /// returns the xObject base.
        /// </summary>
        T GetObject<T>(Guid? ContextID, Guid ObjectID, string ConnectionString = "") where T : xObject;
        Guid GetProfileIdByName(string ProfileName, string ConnectionString = "");
        T GetObject<T>(Guid? ContextID, Guid ObjectID, string SQlQuery, string ConnectionString = "") where T : xObject;
        xObject GetObject(Guid? ContextID, string type, Guid ObjectID, string ConnectionString = "");

        /// <summary>
        /// Unlike most members, these connection and profile lookups take no connection string
        /// parameter.
        /// </summary>
        T GetConnection<T>(Guid connectionId, string profile = "") where T : IDataTable;
        T GetConnectionByName<T>(string name, string profile = "") where T : IDataTable;
        List<T> GetProfilesByConnection<T>(Guid connectionId) where T : IDataTable;

        /// <summary>
        /// Returns the raw DataSet produced by the given SQL query.
        /// </summary>
        DataSet GetDataSet(string SqlQuery, string ConnectionString = "");

        List<SearchResultObject> SearchDatabase(Guid ContextID, string SearchString, string TableSchema, string ConnectionString = "");
        List<xCompareDBObject> CompareObjects(Guid ContextID_1, Guid ContextID_2, string ObjectType, string TableSchema, string ConnectionString = "");

        /// <summary>
        /// InsertObject takes a logger, as SaveSnapshot does; update and delete take a table name
        /// instead.
        /// </summary>
        string InsertObject<T>(T Obj, IQDLogger logger, string TableSchema, string ConnectionString = "") where T : IDataTable;
        string UpdateObject<T>(T Obj, string TableSchema, string TableName, string ConnectionString = "") where T : IDataTable;
        string DeleteObject<T>(T Obj, string TableSchema, string TableName, string ConnectionString = "") where T : IDataTable;

        /// <summary>
        /// GetObjects works on IDataTable types, and GetFullObjects works on IDataSet types and
        /// also accepts related entity types; Filters defaults to null in both.
        /// </summary>
        List<T> GetObjects<T>(string TableSchema, string TableName, string ConnectionString = "", string[] Filters = null) where T : IDataTable;
        List<T> GetFullObjects<T>(string TableSchema, string TableName, string ConnectionString = "", string[] Filters = null, IEnumerable<Type> RelatedEntities = null) where T : IDataSet;

        /// <summary>
        /// These IDataSet lookups take an ID and, in some cases, a profile, but no connection
        /// string.
        /// </summary>
        List<T> GetEnvironments<T>(string profile) where T : IDataSet;
        List<T> GetDocumentsByConnectionID<T>(Guid connectionID) where T : IDataSet;
        List<T> GetConnectionFilters<T>(Guid connectionID) where T : IDataSet;
        List<T> GetApplicationFilters<T>(Guid connectionID) where T : IDataSet;
        List<T> GetSingleApplicationFilters<T>(Guid connectionID, string appName) where T : IDataSet;

        List<T> GetEnvironmentFilters<T>(Guid environmentID, string profile) where T : IDataSet;

        List<T> GetModelDiagrams<T>(Guid contextID) where T : IDataSet;
        List<T> GetEnvironmentDiagrams<T>(Guid environmentID, string Profile) where T : IDataSet;
        List<T> GetApplicationDiagrams<T>(Guid contextID) where T : IDataSet;

        string CreateProfile(string TableSchema, string ProfileTableName, string BaseProfileName, string TargetProfileName, string ConnectionString = "");
        string DeleteProfile(string TableSchema, string ProfileTableName, string ProfileName, string ConnectionString = "");
        string DeleteProfileSetting(string TableSchema, string ProfileTableName, string ProfileName, string SettingName, string ConnectionString = "");

        /// <summary>
        /// The rule family, set and rule IDs are nullable and default to null.
        /// </summary>
        List<T> GetRuleFamily<T>(string ConnectionString = "", Guid? RuleFamilyID = null) where T : IDataTable;
        List<T> GetRuleSet<T>(string ConnectionString = "", Guid? RuleSetID = null, string[] Filters = null) where T : IDataTable;
        List<T> GetRules<T>(string ConnectionString = "", Guid? RuleID = null, string[] Filters = null) where T : IDataTable;
        void DeleteRuleFamily(string RuleFamilyId, string ConnectionString = "", string[] Filters = null);
        /// <summary>
        /// GetDeploymentPackage has a second type parameter N with no constraint, and takes the
        /// package ID as a string rather than a Guid.
        /// </summary>
        List<T> GetDeploymentPackage<T, N>(string ConnectionString = "", String PackageID = "", string[] Filters = null) where T : IDataTable;
        List<T> GetDeploymentPackageList<T>(string ConnectionString = "") where T : IDataTable;
        void DeleteDeploymentPackage(string PackageID, string ConnectionString = "", string[] Filters = null);

        List<xObjectHistory> GetObjectHistory(Guid ConnectionID, string LogicalName, string Name, string ConnectionString = "", string[] Filters = null);

        /// <summary>
        /// MappingState and MappingType default to "All", and profile defaults to null.
        /// </summary>
        List<T> GetMappings<T>(Guid EnvironmentID, string MappingState = "All", string MappingType = "All", string profile = null, string ConnectionString = "", string[] Filters = null) where T : IDataTable;

        List<T> GetMappingsByApplication<T>(Guid EnvironmentID, bool IncludeDataSources = true, string profile = null, string ConnectionString = "", string[] Filters = null) where T : IDataTable;

        List<T> ValidateUserProfile<T>(string Username, string ProfileName, string ConnectionString = "") where T : IDataTable;

        string ExecuteSQL(string sSQL = "", string ConnectionString = "");

        bool CreateAllIndexes(string ConnectionString = "");
        bool DropAllIndexes(string ConnectionString = "");
        bool RebuildAllIndexes(string ConnectionString = "");

    }

    /// <summary>
    /// Declared without an access modifier, so it is internal to the assembly. Inside namespace
    /// RalroRex, this name takes precedence over System.Data.IDataReader, which the using directive
    /// imports.
    /// </summary>
    interface IDataReader
    {

        String FilePath
        {
            get;
            set;
        }
        String Charset
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Implementers convert themselves to a DataSet and back; FromDataSet returns object, so
    /// callers cast the result. IncludeData defaults to true.
    /// </summary>
    public interface IDataSet
    {
        DataSet ToDataSet(bool IncludeData = true);
        object FromDataSet(DataSet DataSet);
    }

    /// <summary>
    /// The row-level counterpart of IDataSet: FromDataRow reads one DataRow and returns object,
    /// which callers cast.
    /// </summary>
    public interface IDataTable
    {
        DataTable ToDataTable(bool IncludeData = true);
        object FromDataRow(DataRow row);
    }

}
