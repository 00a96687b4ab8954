using System.Collections.Generic;
using RalroRex;
using RalroRex.Common;

namespace FenleTia.Connector.Tests.Core
{
    // A small model of the kind TM1 and EPM build on the core: classes found by LogicalName
    // (their full names), values kept in the xTransport property bag.

    public class TestModel : xContext
    {
    }

    public class TestCube : xObject
    {
        public string Description
        {
            get { return ValueString(); }
            set { SetData(nameof(Description), value); }
        }

        public int Order
        {
            get { return ValueInt(); }
            set { SetData(nameof(Order), value); }
        }
    }

    public class TestDimension : xObject
    {
        [NonComparable]
        public string SourceFile
        {
            get { return ValueString(); }
            set { SetData(nameof(SourceFile), value); }
        }
    }

    public class TestCubeDimension : xRelationship
    {
    }

    /// <summary>
    /// Keeps what is logged at Info, Warn and Fatal, by level.
    /// </summary>
    public class RecordingLogger : IQDLogger
    {
        public readonly List<string> Infos = new List<string>();
        public readonly List<string> Warnings = new List<string>();
        public readonly List<string> Fatals = new List<string>();

        public bool DebugModeON { get; set; }
        public void Debug(object value) { }
        public void Debug(string message) { }
        public void Info(string message) { Infos.Add(message); }
        public void Info(System.Exception e, string message, params object[] args) { Infos.Add(string.Format(message, args)); }
        public void Warn(string message) { Warnings.Add(message); }
        public void Warn(System.Exception e, string message, params object[] args) { Warnings.Add(string.Format(message, args)); }
        public void Fatal(string message) { Fatals.Add(message); }
        public void Fatal(System.Exception e, string message, params object[] args) { Fatals.Add(string.Format(message, args)); }
    }
}
