/*
 * Extracts packages on Windows. ExtractToDirectory unpacks a zip through System.IO.Compression.
 * ExtractFile runs a bundled 7za.exe and turns a bad exit code or a timeout into exceptions.
 * ExtractFile is not on IPackageExtractor, so callers need the concrete type to use it.
 */
using System;
using System.IO.Compression;
using System.Reflection;
using System.Diagnostics;
using System.IO;

namespace Hyperion.Lib.Interpret
{
    public class WindowsPackageExtractor : IPackageExtractor
    {
        public void ExtractToDirectory(string fullFilePath, string outputDirectory)
        {
            // ZipFile throws if an extracted file would overwrite one that already exists.
            ZipFile.ExtractToDirectory(fullFilePath, outputDirectory);
        }

        public void ExtractFile(string source, string destination)
        {
            // The tool is resolved next to the executing assembly. For example, an assembly in
            // C:\app\bin gives C:\app\bin\Resources\7z\64x\7za.exe.
            var executableLocation = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath) + "\\Resources\\7z\\64x\\7za.exe";
            // The "x" command extracts with full paths and -o sets the output folder. The quotes
            // let either path contain spaces.
            var processStartInfo = new ProcessStartInfo
            {
                WindowStyle = ProcessWindowStyle.Hidden,
                FileName = executableLocation,
                Arguments = "x \"" + source + "\" -o\"" + destination + "\""
            };

            // The process is started directly and an error exit code is raised as an exception;
            // 7-Zip's code 1 is a warning, 2 and above are errors.
            var process = Process.Start(processStartInfo);

            // 7200000 ms is two hours. After that, the process is killed and a timeout exception
            // is thrown.
            if (process.WaitForExit(7200000) == true)
            {
                if (process.ExitCode > 1) throw new Exception("Process exited with code " + process.ExitCode + ".");
                return;
            }
            process.Kill();
            throw new Exception("Process timed out.");
        }
    }

    /// <summary>
    /// Only ExtractToDirectory is part of the contract, and the Unix implementation throws on it.
    /// </summary>
    public interface IPackageExtractor
    {
        void ExtractToDirectory(string fileName, string outputDirectory);
    }
}
