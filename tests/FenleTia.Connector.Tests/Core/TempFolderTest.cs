using System;
using System.IO;
using NUnit.Framework;

namespace FenleTia.Connector.Tests.Core
{
    /// <summary>
    /// Base of the fixtures that write files: each test gets an empty folder of its own (Dir),
    /// deleted after it.
    /// </summary>
    public abstract class TempFolderTest
    {
        protected string Dir { get; private set; }

        [SetUp]
        public void CreateDir()
        {
            Dir = Path.Combine(Path.GetTempPath(), GetType().Name + "-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
        }

        [TearDown]
        public void DeleteDir()
        {
            Directory.Delete(Dir, true);
        }
    }
}
