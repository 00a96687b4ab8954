using System.Xml.Serialization;
using System.Collections.Concurrent;
using RalroRex;
using EPMLib.Enums;

namespace EPM
{
    /// <summary>
    /// Declares no members of its own.
    /// </summary>
    public class ExchangeRateFile : IXmlObject
    {
    }
}
