/*
 * Declares four empty xRelationship subclasses whose types alone label the links between an
 * AdHocOption and its option objects.
 */
using RalroRex;

namespace EPM
{
    public class AdHocOptionMemberInclusion : xRelationship
    {
    }

    public class AdHocOptionSuppressOptions : xRelationship
    {
    }
    
    public class AdHocOptionAdhocPrecision : xRelationship
    {

    }

    public class AdHocOptionReplacement : xRelationship
    {

    }
}
