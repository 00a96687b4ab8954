/*
 * Reads a definitions cube with an MDX query and applies its cell values to model objects held in
 * name-keyed caches. Load runs only when the settings contain "QSON". It walks the cellset one
 * cell at a time and picks a branch from the column member name (#DESC, #Type, #Picklist,
 * #DimCalc, #DimCCalc) and the row-name prefix. Description cells update cached cubes, chores,
 * processes and dimensions. Element and attribute rows update existing objects, or create them,
 * add them to the model and link them to their dimension. Any exception is logged and reported as
 * a failure reason against the model.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Integration.Services.Api.Cellset;
using Integration.Services.Api.MDXViews;
using Integration.Services.Clients;
using Integration.Services.Clients.Cellsets;
using Integration.Services.Helpers;
using DordaTix.Interpreters.Api;
using Fenletia.Connections;
using RalroRex;
using RalroRex.Common;

namespace TM1.Api
{
    public class DefinitionsInterpreter : BaseInterpreter
    {
        /// <summary>
        /// Keyed by dimension name. It holds the text after "DIM:" in description rows and the part
        /// before '&gt;' in element and attribute rows. Load changes the entries' properties but
        /// never adds keys here.
        /// </summary>
        private readonly Dictionary<string, Dimension> _dimensionCache;

        private readonly Dictionary<string, Cube> _cubeCache;

        private readonly Dictionary<string, Process> _processCache;

        private readonly Dictionary<string, Chore> _choreCache;

        /// <summary>
        /// Keyed as "dimension@dimension@element", with the dimension name written twice. Every
        /// column branch builds the same key, so the cells of one element all land on one Element
        /// object.
        /// </summary>
        private readonly Dictionary<string, Element> _elementCache;

        /// <summary>
        /// Keyed as "dimension@attribute", with the name written once, unlike element keys.
        /// </summary>
        private readonly Dictionary<string, Attribute> _attributeCache;

        private readonly Model _model;

        private readonly IQDLogger _logger;

        /// <summary>
        /// Only checked for an exact, case-sensitive "QSON" entry.
        /// </summary>
        private readonly string[] _settings;

        private readonly Connection _connection;

        public DefinitionsInterpreter(Connection connection,
            Model model,
            Dictionary<string, Dimension> dimensionCache,
            Dictionary<string, Cube> cubeCache,
            Dictionary<string, Process> processCache,
            Dictionary<string, Chore> choreCache,
            IQDLogger logger,
            string[] settings,
            bool agent) :base(logger, agent)
        {
            // The cached dictionaries are reference types, so Load's changes to their entries are
            // visible to whoever passed them in.
            _connection = connection;
            _dimensionCache = dimensionCache;
            _cubeCache = cubeCache;
            _processCache = processCache;
            _choreCache = choreCache;
            _logger = logger;
            _settings = settings;
            _model = model;
            // Element and attribute caches start empty for each instance, so they hold only
            // objects created by this instance's Load calls. Calling Load again reuses those
            // objects instead of creating duplicates.
            _elementCache = new Dictionary<string, Element>();
            _attributeCache = new Dictionary<string, Attribute>();
        }
        public void Load(Integration.Services.Api.AuthenticationDetails details)
        {
            try
            {
                // Without "QSON" the method returns before any query or log message, and the model
                // is left unchanged.
                if (!_settings.Contains("QSON"))
                    return;

                var mdxClient = new MDXClient(details);
                var view = new MDXView { MDX = Queries.FENLETIA_DEFINITIONS};
                // Executes the definitions MDX against the authenticated connection; a query
                // failure lands in the catch below.
                var cellSet = new CellsetQuery().ExecuteView(view, mdxClient);
                var helper = new CellsetHelper(cellSet);

                // A null Cells collection is logged as 0 rather than throwing.
                _logger.Info($"Loaded {(cellSet.Cells == null ? 0 : cellSet.Cells.Count())} Definitions");

                // An empty cellset returns early, so "Populated definitions" is not logged in that
                // case.
                if(!helper.Any())
                    return;

                // The body reads the helper's current cell before MoveNext is called. It therefore
                // processes the cell the helper is on once Any() has returned true, and stops when
                // MoveNext returns false.
                do
                {
                    // A cell with no row or column member ends the whole loop, not just this cell,
                    // so any later cells are left unprocessed.
                    if (!helper.CurrentRow.Any() || helper.CurrentRow.First() == null ||
                        !helper.CurrentColumn.Any() || helper.CurrentColumn.First() == null)
                    {
                        break;
                    }

                    var rowName = helper.CurrentRow.First().Name;
                    var columnName = helper.CurrentColumn.First().Name;

                    // A null value stays null and is written as such. A non-string value makes the
                    // cast throw, which the outer catch handles.
                    var value = (string) helper.Current.Value;

                    #region Description

                    // Column names match case-insensitively, but the row prefixes below use
                    // case-sensitive StartsWith. For example, "CUB:Sales" splits into
                    // ["CUB","Sales"], length 2, so the cube cached as "Sales" gets the
                    // description. "CUB:a:b" splits into three parts and is skipped. Names not
                    // found in a cache are ignored.
                    if (columnName.Equals("#DESC", StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (rowName.StartsWith("CUB:") && rowName.Split(':').Length == 2)
                        {
                            if (_cubeCache.ContainsKey(rowName.Split(':')[1]))
                                _cubeCache[rowName.Split(':')[1]].Description = value;
                        }
                        else if (rowName.StartsWith("CHO:") && rowName.Split(':').Length == 2)
                        {
                            if (_choreCache.ContainsKey(rowName.Split(':')[1]))
                                _choreCache[rowName.Split(':')[1]].Description = value;
                        }
                        else if (rowName.StartsWith("PRO:") && rowName.Split(':').Length == 2)
                        {
                            if (_processCache.ContainsKey(rowName.Split(':')[1]))
                                _processCache[rowName.Split(':')[1]].Description = value;
                        }
                        else if (rowName.StartsWith("DIM:") && rowName.Split(':').Length == 2)
                        {
                            if (_dimensionCache.ContainsKey(rowName.Split(':')[1]))
                                _dimensionCache[rowName.Split(':')[1]].Description = value;
                        }
                        else if (rowName.StartsWith("DIM-ELEMENT:") && rowName.Split(':').Length == 2)
                        {
                            // "DIM-ELEMENT:Region>North" gives "Region>North", then
                            // ["Region","North"]. The row name must contain '>' for split[1] to
                            // exist; otherwise the index throws into the outer catch.
                            var split = rowName.Split(':')[1].Split('>');
                            if (_dimensionCache.ContainsKey(split[0]))
                            {
                                var dimension = _dimensionCache[split[0]];

                                // The key uses the cached dimension's Name, not split[0]. With
                                // dimension "Region" and element "North", the key is
                                // "Region@Region@North".
                                var cacheKey = $"{dimension.Name}@{dimension.Name}@{split[1]}";

                                if (_elementCache.ContainsKey(cacheKey))
                                    _elementCache[cacheKey].Description = value;
                                else
                                {

                                    var element = new Element
                                    {
                                        UniqueName = cacheKey,
                                        Name = split[1],
                                        Description = value
                                    };

                                    // A new element is added to the model, then cached, then
                                    // linked to its dimension. Caching it here lets the #Type,
                                    // #Picklist and calc columns for the same row find this object
                                    // instead of creating a second one.
                                    _model.AddObject(element);

                                    _elementCache.Add(cacheKey, element);

                                    dimension.AddRelationship(typeof(DimensionElement), element);
                                }
                            }
                        }
                        else if (rowName.StartsWith("DIM-ATTRIBUTE:") && rowName.Split(':').Length == 2)
                        {
                            // Attribute rows split the same way. "DIM-ATTRIBUTE:Region>Colour"
                            // gives dimension "Region" and attribute "Colour".
                            var split = rowName.Split(':')[1].Split('>');
                            if (_dimensionCache.ContainsKey(split[0]))
                            {
                                var dimension = _dimensionCache[split[0]];

                                // For the example above the key is "Region@Colour". It is kept
                                // separate from the element cache, so an attribute and an element
                                // with the same name never collide.
                                var cacheKey = $"{dimension.Name}@{split[1]}";

                                if (_attributeCache.ContainsKey(cacheKey))
                                    _attributeCache[cacheKey].Description = value;
                                else
                                {

                                    var attribute = new Attribute
                                    {
                                        UniqueName = cacheKey,
                                        Name = split[1],
                                        Description = value
                                    };
                                    // As with elements, the attribute is registered with the
                                    // model, cached, and linked through the DimensionAttribute
                                    // relationship.
                                    _model.AddObject(attribute);

                                    _attributeCache.Add(cacheKey, attribute);

                                    dimension.AddRelationship(typeof(DimensionAttribute), attribute);
                                }
                            }
                        }
                    }

                    #endregion

                    #region #Type

                    else if (columnName.Equals("#Type", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Only element and attribute rows carry a type; cube, chore, process and
                        // dimension rows are ignored in this column.
                        if (rowName.StartsWith("DIM-ELEMENT:") && rowName.Split(':').Length == 2)
                        {
                            var split = rowName.Split(':')[1].Split('>');
                            if (_dimensionCache.ContainsKey(split[0]))
                            {
                                var dimension = _dimensionCache[split[0]];

                                var cacheKey = $"{dimension.Name}@{dimension.Name}@{split[1]}";

                                // Elements store the type on their ElementType property.
                                if (_elementCache.ContainsKey(cacheKey))
                                    _elementCache[cacheKey].ElementType = value;
                                else
                                {

                                    var element = new Element
                                    {
                                        UniqueName = cacheKey,
                                        Name = split[1],
                                        ElementType = value
                                    };
                                    _model.AddObject(element);

                                    _elementCache.Add(cacheKey, element);

                                    dimension.AddRelationship(typeof(DimensionElement), element);
                                }
                            }
                        }
                        else if (rowName.StartsWith("DIM-ATTRIBUTE:") && rowName.Split(':').Length == 2)
                        {
                            var split = rowName.Split(':')[1].Split('>');
                            if (_dimensionCache.ContainsKey(split[0]))
                            {
                                var dimension = _dimensionCache[split[0]];

                                var cacheKey = $"{dimension.Name}@{split[1]}";

                                // Attributes keep the type in their data bag under "ElementType"
                                // instead of a property.
                                if (_attributeCache.ContainsKey(cacheKey))
                                    _attributeCache[cacheKey].SetData("ElementType", value);
                                else
                                {

                                    var attribute = new Attribute
                                    {
                                        UniqueName = cacheKey,
                                        Name = split[1]
                                    };
                                    // Set before AddObject, so the attribute enters the model
                                    // already carrying its type.
                                    attribute.SetData("ElementType", value);
                                    _model.AddObject(attribute);

                                    _attributeCache.Add(cacheKey, attribute);

                                    dimension.AddRelationship(typeof(DimensionAttribute), attribute);
                                }
                            }
                        }
                    }

                    #endregion

                    #region #Picklist

                    else if (columnName.Equals("#Picklist", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Picklists are read only for element rows; attribute rows in this column
                        // are ignored.
                        if (rowName.StartsWith("DIM-ELEMENT:") && rowName.Split(':').Length == 2)
                        {
                            var split = rowName.Split(':')[1].Split('>');
                            if (_dimensionCache.ContainsKey(split[0]))
                            {
                                var dimension = _dimensionCache[split[0]];

                                var cacheKey = $"{dimension.Name}@{dimension.Name}@{split[1]}";

                                if (_elementCache.ContainsKey(cacheKey))
                                    _elementCache[cacheKey].DimPicklist = value;
                                else
                                {

                                    var element = new Element
                                    {
                                        UniqueName = cacheKey,
                                        Name = split[1],
                                        DimPicklist = value
                                    };
                                    _model.AddObject(element);

                                    _elementCache.Add(cacheKey, element);

                                    dimension.AddRelationship(typeof(DimensionElement), element);
                                }
                            }
                        }
                    }

                    #endregion

                    #region #DimCalc

                    else if (columnName.Equals("#DimCalc", StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (rowName.StartsWith("DIM-ELEMENT:") && rowName.Split(':').Length == 2)
                        {
                            var split = rowName.Split(':')[1].Split('>');
                            if (_dimensionCache.ContainsKey(split[0]))
                            {
                                var dimension = _dimensionCache[split[0]];

                                var cacheKey = $"{dimension.Name}@{dimension.Name}@{split[1]}";

                                // The dimension calc is kept in the element's data bag under
                                // "DimCalc".
                                if (_elementCache.ContainsKey(cacheKey))
                                    _elementCache[cacheKey].SetData("DimCalc", value);
                                else
                                {

                                    var element = new Element
                                    {
                                        UniqueName = cacheKey,
                                        Name = split[1]
                                    };
                                    // Set before AddObject, so a newly created element enters the
                                    // model with its calc data already present.
                                    element.SetData("DimCalc", value);
                                    _model.AddObject(element);

                                    _elementCache.Add(cacheKey, element);

                                    dimension.AddRelationship(typeof(DimensionElement), element);
                                }
                            }
                        }
                    }

                    #endregion

                    #region #DimCCalc

                    else if (columnName.Equals("#DimCCalc", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Same handling as #DimCalc, but stored under the separate data key
                        // "DimCCalc".
                        if (rowName.StartsWith("DIM-ELEMENT:") && rowName.Split(':').Length == 2)
                        {
                            var split = rowName.Split(':')[1].Split('>');
                            if (_dimensionCache.ContainsKey(split[0]))
                            {
                                var dimension = _dimensionCache[split[0]];

                                var cacheKey = $"{dimension.Name}@{dimension.Name}@{split[1]}";

                                // An element first created by an earlier column for this row gets
                                // the value added to its existing data. A fresh element is created
                                // only when no earlier cell for this row has been seen.
                                if (_elementCache.ContainsKey(cacheKey))
                                    _elementCache[cacheKey].SetData("DimCCalc", value);
                                else
                                {

                                    var element = new Element
                                    {
                                        UniqueName = cacheKey,
                                        Name = split[1]
                                    };
                                    element.SetData("DimCCalc", value);
                                    _model.AddObject(element);

                                    _elementCache.Add(cacheKey, element);

                                    dimension.AddRelationship(typeof(DimensionElement), element);
                                }
                            }
                        }
                    }

                    #endregion

                } while (helper.MoveNext());

                // Reached after the loop ends, whether by MoveNext returning false or by the
                // missing-member break.
                _logger.Info("Populated definitions");
            }
            catch (Exception ex)
            {
                // Changes applied to cached objects and the model before the exception stay in
                // place, because nothing is rolled back.
                _logger.Info("Failed to load definitions" + ex);
                // Reports the FailedToConnectDefinitions reason against the model, whatever the
                // exception type.
                LogFailureReasonWarning(Integration.Services.Api.FailureReasons.Failures.FailedToConnectDefinitions, _model);
            }
        }
    }
}
