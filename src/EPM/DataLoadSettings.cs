/*
 * A bare xObject with no data of its own; its one override throws NotSupportedException.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using RalroRex;

namespace EPM;

public class DataLoadSettings : RalroRex.xObject
{
    public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules()
    {
        throw new System.NotSupportedException();
    }
}
