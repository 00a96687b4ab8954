/*
 * States a generation can be in; Unknown, as the zero member, is the default.
 */
namespace DordaTix.Data_Model.Objects
{
    public enum GenerationStatus
    {
        Unknown,
        Processing,
        Ready,
        Failed
    }
}
