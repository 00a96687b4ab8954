/*
 * Extracts an archive by running the 7za.exe shipped under Resources\7z\64x beside the executing
 * assembly, and waits for it to finish.
 */
namespace RalroRex.Extensions;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

public static class FileExtensions
{
    public static void ExtractFile(string source, string destination)
    {
        // CodeBase is a URI, so it goes through Uri.LocalPath to get a file-system path. The rest
        // of the path uses backslashes, so it expects a Windows directory layout.
        string location = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath) + @"\Resources\7z\64x\7za.exe";
        ProcessStartInfo startInfo = new()
        {
            WindowStyle = ProcessWindowStyle.Normal,
            FileName = location,
            Arguments = "x \"" + source + "\" -o\"" + destination + "\""
        };
        Process process = Process.Start(startInfo);

        // Wait for Unzip
        if (!process.WaitForExit(2 * 60 * 60 * 1000)) // 2 hours
        {
            process.Kill();
            throw new Exception("Process timed out.");
        }

        // 7-Zip's exit code 1 is a warning; 2 and above are errors.
        if (process.ExitCode > 1)
        {
            throw new Exception("Extraction failed with exit code " + process.ExitCode + ".");
        }
    }
}
