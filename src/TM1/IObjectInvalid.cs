/*
 * Lets an object carry a settable flag marking it invalid.
 */
namespace TM1
{
    public interface IObjectInvalid
    {
        bool isInvalid { get; set; }
    }
}
