/// <summary>
/// Values rise from none to admin; code that compares them by number relies on this order staying
/// unchanged.
/// </summary>
public enum TM1SecurityType
{
    // Summary:
    //     Right Type None
    SecurityRightNone = 0,
    //
    // Summary:
    //     Right Type Read
    SecurityRightRead = 1,
    //
    // Summary:
    //     Right Type Write
    SecurityRightWrite = 2,
    //
    // Summary:
    //     Right Type Reserve
    SecurityRightReserve = 3,
    //
    // Summary:
    //     Right Type Lock
    SecurityRightLock = 4,
    //
    // Summary:
    //     Right Type Admin
    SecurityRightAdmin = 5
}
