// Runs Hyperion.Lib.Generate.GenerationManager.Load on a folder of lifecycle exports (one subfolder
// per export: HP-<App>, CALC-..., HSS-..., RnA-...) and prints what the EPM model holds.
// Usage: mono EpmModel.exe <folder> [<Q service url> <user> <password>]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Hyperion.Contracts;
using Hyperion.Lib.Generate;

public static class Program
{
    public static int Main(string[] args)
    {
        // Exactly one or four arguments are accepted; any other count prints the usage line to
        // standard error and exits with code 2.
        if (args.Length != 1 && args.Length != 4)
        {
            Console.Error.WriteLine("usage: EpmModel.exe <folder> [<Q service url> <user> <password>]");
            return 2;
        }

        // Each immediate subfolder becomes one planning entry whose ExportLocation is the parent
        // folder and whose ExportName is the subfolder's own name, so a folder holding HP-Sales
        // and CALC-X yields two entries.
        var context = new GenerationContext
        {
            Logger = new Loggers.NLogger(),
            Configuration = new GenerationManagerConfiguration
            {
                PlanningApplications = Directory.GetDirectories(args[0])
                    .Select(d => new PlanningConfiguration { ExportLocation = args[0], ExportName = Path.GetFileName(d) })
                    .ToList(),
                EssbaseServers = new List<EssbaseServerConfiguration>()
            }
        };
        if (args.Length == 4)
        {
            context.ServiceUrl = args[1];
            // With four arguments a single Essbase server entry carries the user and password;
            // with one argument that list stays empty.
            context.Configuration.EssbaseServers.Add(new EssbaseServerConfiguration { UserName = args[2], Password = args[3] });
        }

        var model = new GenerationManager(context).Load();

        // Groups print in LogicalName order with their object counts, and each object shows its
        // Name, or its UniqueName when Name is null or empty.
        foreach (var group in model.Objects.GroupBy(o => o.LogicalName).OrderBy(g => g.Key))
        {
            Console.WriteLine($"{group.Key} ({group.Count()})");
            foreach (var o in group)
                Console.WriteLine($"    {(string.IsNullOrEmpty(o.Name) ? o.UniqueName : o.Name)}");
        }
        Console.WriteLine($"{model.Objects.Count()} objects, {model.Relationships.Count()} relationships");
        return 0;
    }
}
