/*
 * External database settings: an error row-status enum, an SQL fetch type, rowset size, an ODBC
 * library path, two connector flags and an ODBC timeout in seconds.
 */
namespace Integration.Services.Api.Servers
{
    public class ExternalDatabaseSettings
    {
        public OracleErrorForceRowStatus OracleErrorForceRowStatus { get; set; }

        public SQLFetchType SQLFetchType { get; set; }

        public int SQLRowsetSize { get; set; }

        public string ODBCLibraryPath { get; set; }

        public bool TM1ConnectorForSAP { get; set; }

        public bool UseNewConnectorforSAP { get; set; }

        public int ODBCTimeoutInSeconds { get; set; }
    }
}
