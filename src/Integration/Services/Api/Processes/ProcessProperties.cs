/*
 * Selects among ten process properties, numbered 0 to 9: the name, the security access flag, four
 * procedures, the data source, attributes, parameters and variables.
 */
namespace Integration.Services.Api.Processes
{
    public enum ProcessProperties
    {
        Name = 0,
        HasSecurityAccess = 1,
        PrologProcedure = 2,
        MetadataProcedure = 3,
        DataProcedure = 4,
        EpilogProcedure = 5,
        DataSource = 6,
        Attributes = 7,
        Parameters = 8,
        Variables = 9
    }
}
