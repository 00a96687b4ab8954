/*
 * Numbers the four procedures consecutively from 572 for Prolog to 575 for Epilog, so none of them
 * is 0.
 */
namespace Integration.Services.Api.Processes
{
    public enum ProcessProcedure
    {
        Prolog = 572,
        Metadata = 573,
        Data = 574,
        Epilog = 575
    }
}
