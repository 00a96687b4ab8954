/*
 * Declares a relationship type that adds nothing to xRelationship.
 */
using DordaTix;
using RalroRex;

namespace EPMLib.Data_Model.Relationships
{
    public class ApplicationDimension : xRelationship
    {

    }
}
