/*
 * Gives an implementer a settable logger property named _logger.
 */
namespace TM1
{
    public interface ILogging
    {
        RalroRex.Common.IQDLogger _logger { get; set; }
    }
}
