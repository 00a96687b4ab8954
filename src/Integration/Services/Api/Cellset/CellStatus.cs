/*
 * Gives a cell's status as null, data or error, numbered 0 to 2.
 */
namespace Integration.Services.Api.Cellset
{
    public enum CellStatus
    {
        Null = 0,
        Data = 1,
        Error = 2
    }
}
