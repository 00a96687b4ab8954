/*
 * Lists the files in the "Rule files" subfolder, requested with "xml" as the excluded type. Each
 * file becomes a rule named by its full file name, with an MD5 checksum of the file's bytes. Each
 * rule's unique name is built by briefly pushing its name onto Context.UniqueName. It returns an
 * empty list when the subfolder is missing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using EPM;
using Hyperion.Contracts;
using Hyperion.Helpers.Files;

namespace Hyperion.Mappers.Rule
{
    using Hyperion.Helpers.Files;
    public class EssRuleMapper : BaseMapper<FileReader, List<EPM.Rule>>
    {
        public EssRuleMapper(GenerationContext context) : base(context, null)
        {
        }

        public override List<EPM.Rule> Map(FileReader from)
        {
            var rules = new List<EPM.Rule>();
            if (Directory.Exists(Path.Combine(from.PathToProcess, "Rule files")))
            {
                var filePaths = from.GetFilePathsForDirectoryExceptType(Path.Combine(from.PathToProcess, "Rule files"), "xml");

                foreach (var filePath in filePaths)
                {
                    var rule = new EPM.Rule();
                    // Unlike report names, rule names keep the file extension.
                    rule.Name = Path.GetFileName(filePath);

                    // A new hash object and a new read stream are created for each file, and both
                    // are disposed before the next one.
                    using (var md5 = MD5.Create())
                    {
                        using (var stream = File.OpenRead(filePath))
                        {
                            // BitConverter writes each byte as two hex digits joined by dashes.
                            // For example, "A1-B2" becomes "a1b2", so a 16-byte hash gives 32
                            // lowercase characters.
                            rule.Checksum = BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToLower();
                        }
                    }


                    Context.UniqueName.Push(rule.Name);
                    rule.UniqueName = GenerationContectHelper.GetUniqueName(Context.UniqueName);
                    Context.UniqueName.Pop();

                    rules.Add(rule);
                }
            }

            return rules;
        }
    }
}
