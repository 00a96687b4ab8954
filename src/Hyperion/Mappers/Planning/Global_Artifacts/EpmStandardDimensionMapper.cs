/*
 * Reads each CSV file under Standard Dimensions and returns one PlanningDimension per file. Each
 * file holds an XML dimension block and a CSV member table, separated by "#--!". The XML block
 * becomes the dimension, numbered by file order. Each CSV row after the header becomes a
 * StandardDimension, and its cells are routed by header text into name, parent, alias, per-plan
 * details or plain properties. Once all rows of a file are read, every member gets a unique name
 * and is attached under its parent, which is either a dimension collected so far or another member
 * of the same file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using CsvHelper;
using EPM;
using Hyperion.Contracts;
using Hyperion.Helpers.Files;
using RalroRex;

namespace Hyperion.Mappers.Planning.Global_Artifacts
{
    using Hyperion.Helpers.Files;
    //#!--
    //#!-- HEADERBLOCK DIMENSION XML
    //#!--
    //#--!
    public class EpmStandardDimensionMapper : BaseMapper<FileReader, List<PlanningDimension>>
    {
        public EpmStandardDimensionMapper(GenerationContext context) : base(context)
        {
        }

        public override List<PlanningDimension> Map(FileReader from)
        {
            // Shared across all files, so a member's parent may be the dimension from its own file
            // or one read earlier.
            var dimensionsByName = new Dictionary<string, PlanningDimension>();
            var locationPath = Path.Combine(from.PathToProcess, "Standard Dimensions");

            if (Directory.Exists(locationPath))
            {
                var filePaths = from.GetFilePathsForDirectoryWithType(locationPath, "csv", true);
                // The first file's dimension gets Order 0 and the next gets 1, following the order
                // of filePaths.
                var dimensionOrder = 0;
                foreach (var path in filePaths)
                {
                    // Read all text
                    var text = System.IO.File.ReadAllText(path);
                    // The marker text is removed so that only the XML block, the "#--!" separator
                    // and the CSV block remain.
                    text = text.Replace("#!-- HEADERBLOCK DIMENSION XML", "");

                    // Split into parts
                    var parts = text.Split(new[] { "#--!" }, StringSplitOptions.None);

                    // Exactly one separator is required; a file with none or with more than one
                    // throws.
                    if (parts.Length != 2)
                        throw new Exception("File not in the correct format");

                    // Read first xml block and add to return
                    var serializer = new XmlSerializer(typeof (Dimensions));
                    using (var reader = new StringReader(parts[0].Trim()))
                    {
                        var dimensions = (Dimensions) serializer.Deserialize(reader);

                        // The dimension name is pushed only for Flatten. Member unique names are
                        // built later, after the Pop, so they do not include it.
                        Context.UniqueName.Push(dimensions.Dimension.Name);
                        dimensions.Dimension.Context = Context.Model;
                        dimensions.Dimension.Flatten(Context.UniqueName);
                        dimensions.Dimension.Order = dimensionOrder;
                        // Add throws if two files declare the same dimension name.
                        dimensionsByName.Add(dimensions.Dimension.Name, dimensions.Dimension);
                        Context.UniqueName.Pop();

                    }
                    dimensionOrder++;

                    // Read second block
                    var orderHeader = new Dictionary<int, string>();
                    // Holds the value from an "Alias: X" header; empty alias cells in the data
                    // rows fall back to it.
                    var alias = string.Empty;
                    var firstLine = true;

                    // Keyed by member name, and limited to this file.
                    var members = new Dictionary<string, StandardDimension>();


                    var i = 0;
                    var csv = new CsvParser(new StringReader(parts[1].Trim()));
                    while (true)
                    {
                        // Created per row, so plan details are never shared between members.
                        var planPartitions = new Dictionary<string, DimensionPlanDetails>();
                        var member = new StandardDimension();
                        // Read returns null at the end of the CSV block, which ends the loop.
                        var row = csv.Read();

                        if (row == null)
                        {
                            break;
                        }

                        if (firstLine)
                        {
                            for (var columnIndex = 0; columnIndex < row.Length; columnIndex++)
                            {
                                if (row[columnIndex].Trim().StartsWith("Alias: "))
                                {
                                    // For the header "Alias: Default", the text after the colon,
                                    // trimmed, is "Default".
                                    alias = row[columnIndex].Split(':')[1].Trim();
                                }

                                // Headers are stored trimmed and keyed by column position, and the
                                // data rows look them up by the same index.
                                orderHeader.Add(columnIndex, row[columnIndex].Trim());
                            }
                        }
                        else
                        {
                            // Any header not matched by the branches below names a property after
                            // its spaces are removed, so "Member Type" sets MemberType.
                            for (var columnIndex = 0; columnIndex < row.Length; columnIndex++)
                            {

                                // Column 0 is always the member name, whatever its header says.
                                if (columnIndex == 0)
                                    member.SetData(nameof(member.Name), row[columnIndex]);
                                else if (orderHeader[columnIndex].EndsWith(")"))
                                {
                                    // For the header "Data Storage (Plan1)", the regex captures
                                    // "Plan1", so every column ending in "(Plan1)" feeds the same
                                    // DimensionPlanDetails.
                                    var name = Regex.Match(orderHeader[columnIndex], @"\(([^)]*)\)").Groups[1].Value;
                                    if (!planPartitions.ContainsKey(name))
                                    {
                                        planPartitions.Add(name, new DimensionPlanDetails());
                                        planPartitions[name].Name = name;
                                    }

                                    var key = orderHeader[columnIndex].Split('(')[0].Trim();
                                    // The text before "(" with its spaces removed names the
                                    // property, so "Data Storage (Plan1)" sets DataStorage on the
                                    // Plan1 details.
                                    planPartitions[name].SetData(key.Replace(" ", ""), row[columnIndex]);
                                }
                                else if (orderHeader[columnIndex].Equals("Parent", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // Unlike the other headers, Parent is matched without regard
                                    // to case.
                                    member.SetData(nameof(member.StandardDimensionParent), row[columnIndex]);
                                }
                                else if (orderHeader[columnIndex].StartsWith("Alias: "))
                                    member.SetData(nameof(member.Alias), string.IsNullOrEmpty(row[columnIndex]) ? alias : row[columnIndex]);
                                else
                                    member.SetData(orderHeader[columnIndex].Replace(" ", ""), row[columnIndex]);
                            }

                            member.Context = Context.Model;
                            // Plan details are attached only after the whole row is read, once per
                            // plan name found.
                            planPartitions.Values.ForEach(x => member.Add(new StandardDimensionDimensionPlanDetails(), x));

                            // Order counts the data rows of this file from 0, and i restarts for
                            // each file. A dropped duplicate still uses up a number.
                            member.Order = i;
                            i++;
                            try
                            {
                                // When a name repeats, the first row is kept and later rows with
                                // that name are dropped.
                                if (!members.ContainsKey(member.Name))
                                    members.Add(member.Name, member);
                            }
                            catch (Exception)
                            {
                            }
                           

                        }
                        // Set after every row, so only the first row read is treated as the
                        // header.
                        firstLine = false;
                    }

                    // Now that we have all objects we can assign parent-child relationships
                    foreach (var member in members)
                    {
                        // The stack no longer holds the dimension name here, so member M under
                        // parent P gets the caller's path followed by ".[P].[M]".
                        member.Value.SetData("UniqueName", $"{Context.UniqueName.GetUniqueName()}.[{member.Value.StandardDimensionParent}].[{member.Value.Name}]");
                        // If the parent names a known dimension, the member goes directly under
                        // that dimension. Otherwise the parent is looked up among this file's
                        // members, and the indexer throws KeyNotFoundException if no member has
                        // that name.
                        if (dimensionsByName.ContainsKey(member.Value.StandardDimensionParent))
                        {
                            dimensionsByName[member.Value.StandardDimensionParent].Add(new StandardDimensionChild(), member.Value);
                        }
                        else
                        {
                            members[member.Value.StandardDimensionParent].Add(new StandardDimensionChild(), member.Value);
                        }
                    }
                }
            }

            // Only the dimensions are returned; members are reached through their parents.
            return dimensionsByName.Values.ToList();
        }
    }
}
