/*
 * Holds a schema-qualified, bracketed table name for use in query text.
 */
namespace RalroRex.Data_Model.Tables;

public static class Table
{
    public static string ProfilesBySysUserTable = "[dbo].[ProfilesBySysUser]";
}
