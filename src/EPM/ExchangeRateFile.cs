/*
 * Declares ExchangeRateFile, an IXmlObject subtype that adds no members of its own.
 */
using System.Xml.Serialization;
using System.Collections.Concurrent;
using RalroRex;

namespace EPM
{
    public class ExchangeRateFile : IXmlObject
    {
    }
}
