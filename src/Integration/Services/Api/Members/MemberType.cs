/*
 * Names five member kinds, with Unknown as 0, the default value.
 */
namespace Integration.Services.Api.Members
{
    public enum MemberType
    {
        Unknown = 0,
        Regular = 1,
        All = 2,
        Measure = 3,
        Formula = 4
    }
}
