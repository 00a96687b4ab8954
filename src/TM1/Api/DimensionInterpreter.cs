/*
 * Reads dimension metadata from a REST server and turns it into model objects. Load counts the
 * dimensions and builds a query that always expands hierarchies, and subsets and elements when the
 * settings ask for them. It runs that query in batches and keeps the result in _dimensions.
 * Populate then walks that list and calls PopulateSingle for each named dimension, which builds
 * the dimension with its attributes, hierarchies, subsets and elements, and Populate caches each
 * dimension by unique name. LoadSecurity runs a batched MDX query and links security groups to
 * dimensions it finds in that cache, so it only attaches anything after Populate has filled it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Integration.Services.Api;
using Integration.Services.Api.Dimensions;
using Integration.Services.Clients;
using Integration.Services.Clients.Cellsets;
using Integration.Services.Clients.v1;
using Integration.Services.Clients.v1.Dimensions;
using Integration.Services.Clients.v1.Elements;
using Integration.Services.Clients.v1.Files;
using Integration.Services.Clients.v1.Hierarchies;
using Integration.Services.Clients.v1.Subsets;
using Integration.Services.Helpers;
using Integration.Services.Api.MDXViews;
using Integration.Services.Api.FailureReasons;
using DordaTix.Interpreters.Api;
using Fenletia.Connections;
using RalroRex;
using RalroRex.Common;
using Attribute = TM1.Attribute;
using Integration.Services.Api.Elements;

namespace TM1.Api
{
    /// <summary>
    /// Builds dimensions with their attributes, hierarchies, subsets and elements from the REST
    /// listing, and attaches per-group dimension security.
    /// </summary>
    public class DimensionInterpreter : BaseInterpreter
    {
        /// <summary>
        /// Populate enumerates this field, so it must be assigned before Populate runs or a null
        /// reference is thrown.
        /// </summary>
        private IEnumerable<Integration.Services.Api.Dimensions.Dimension> _dimensions;
        /// <summary>
        /// May be null: PopulateSingle then still builds every object but registers none of them
        /// with a model.
        /// </summary>
        private readonly Model _model;
        /// <summary>
        /// Supplied by the caller and keyed by dimension UniqueName. Populate fills it, and
        /// LoadSecurity looks up row member names in it.
        /// </summary>
        private readonly Dictionary<string, Dimension> _dimensionCache;
        /// <summary>
        /// Keyed by the flattened subset unique name, such as "Region@Region@Top". PopulateSingle
        /// adds to it with Add, so it rejects repeats.
        /// </summary>
        private readonly Dictionary<string, Subset> _subsetCache;
        private readonly IQDLogger _logger;
        /// <summary>
        /// Feature codes such as "DIM", "HIE", "SUB", "ELE" and "QSON". Each check is an exact,
        /// case-sensitive array match, so "dim" does not enable anything.
        /// </summary>
        private readonly string[] _settings;
        /// <summary>
        /// Number of dimensions per batched request, passed to both the REST listing and the
        /// security query.
        /// </summary>
        private readonly int _paBatchSize;
        private readonly Connection _connection;
        public DimensionInterpreter(Connection connection,
            Model model, 
            Dictionary<string, Dimension> dimensionCache, 
            Dictionary<string, Subset> subsetCache,
            IQDLogger logger,
            string[] settings,
            int paBatchSize = 10,
            bool agent= false) : base(logger, agent)
        {
            _connection = connection;
            _model = model;
            _dimensionCache = dimensionCache;
            _subsetCache = subsetCache;
            _logger = logger;
            _settings = settings;
            _paBatchSize = paBatchSize;
        }

        /// <summary>
        /// Returns an empty list unless the DIM setting is present. A nonblank dimensionName loads
        /// only that dimension.
        /// </summary>
        public IEnumerable<Integration.Services.Api.Dimensions.Dimension> Load(Integration.Services.Api.AuthenticationDetails details, string dimensionName = null)
        {
            if (!_settings.Contains("DIM"))
                return new List<Integration.Services.Api.Dimensions.Dimension>();

            //Find the number of Dimensions to load, PA calls are limited to 10.
            var dimensionCount = new FileClient(details).Get("Dimensions/$count").Content;

            var client = new DimensionClient(details);
            var query = new DimensionQuery();
            if (!String.IsNullOrEmpty(dimensionName))
            {
                // The name is wrapped in single quotes, so Region becomes 'Region'. The count is
                // then forced to 1, and the count fetched above is ignored.
                query = query.Single($"'{dimensionName}'");
                dimensionCount = "1";
            }

            // int.Parse throws if the count reply is not a plain integer. The total count and the
            // batch size are passed together so the query can be run in chunks.
            _dimensions = ExpandDimensionQuery(query).BatchExecute(client, int.Parse(dimensionCount), _paBatchSize);

            _logger.Info($"Loaded {_dimensions.Count()} Dimensions");

            return _dimensions;
        }

        /// <summary>
        /// Builds one dimension without touching the dimension cache, though its subsets still go
        /// into _subsetCache.
        /// </summary>
        public Dimension PopulateSingle(Integration.Services.Api.Dimensions.Dimension dimension)
        {
            // The source file name is the dimension name plus ".dim", so Region gives
            // "Region.dim".
            var dim = new Dimension(_model)
            {
                Name = dimension.Name,
                SourceFile = $"{dimension.Name}.dim"
            };

            // Control dimensions, whose names begin with "}", get no UniqueName here.
            if (!dim.Name.StartsWith("}"))
                dim.UniqueName = dim.Name;

            _model?.AddObject(dim);
            _logger.Info($"Processing Dimension {dim.Name}");

            if (dimension.Attributes != null)
            {
                foreach (var attr in dimension.Attributes)
                {
                    // The attribute type is guessed from its sample value: anything parsing as a
                    // double, e.g. "12.5", becomes "N", everything else "S".
                    var isNumber = double.TryParse(attr.Value, out _);
                    // For a control dimension UniqueName is null, and concatenation treats null as
                    // empty, so its attributes get names such as "@Currency".
                    var attribute = new Attribute(attr.Key)
                    {
                        UniqueName = dim.UniqueName + "@" + attr.Key,
                        AttributeType = isNumber ? "N" : "S",
                        Description = attr.Value
                    };
                    // The type is also stored as ElementType data, holding the same "N" or "S"
                    // value.
                    attribute.SetData("ElementType", attribute.AttributeType);

                    _model?.AddObject(attribute);

                    dim.AddRelationship(typeof(DimensionAttribute), attribute);
                }
            }

            if (dimension.Hierarchies != null)
            {
                foreach (var hierarchy in dimension.Hierarchies)
                {
                    // Flattening turns "[Region].[Region]" into "[Region@Region]" and then strips
                    // the brackets, giving "Region@Region". Any bracket inside a name is removed
                    // too.
                    var hier = new Hierarchy(dim)
                    {
                        Name = hierarchy.Name,
                        UniqueName =
                            hierarchy.UniqueName.Replace("].[", "@").Replace("[", "").Replace("]", ""),
                        Cardinality = hierarchy.Cardinality,
                        Structure = hierarchy.Structure,
                        Visible = hierarchy.Visible
                    };

                    // Hierarchies are added to the model only with the "HIE" setting, but are
                    // still built so subsets can attach to them.
                    if (_model != null && _settings.Contains("HIE"))
                        _model.AddObject(hier);

                    // Subsets arrive only when the query was expanded with the "SUB" setting.
                    if (hierarchy.Subsets != null)
                    {
                        foreach (var subset in hierarchy.Subsets)
                        {
                            var sub = new Subset
                            {
                                Name = subset.Name,
                                UniqueName = subset.UniqueName.Replace("].[", "@").Replace("[", "").Replace("]", ""),
                                SubsetExpression = subset.Expression,
                                SourceFile = subset.Name,
                                NumberOfElements = subset.ElementCount
                            };

                            // A non-blank MDX expression means dynamic; otherwise a positive
                            // element count means static, and zero elements is classed as "All".
                            if (!string.IsNullOrWhiteSpace(subset.Expression))
                                sub.SetData("SubsetType", "Dynamic");
                            else if (sub.NumberOfElements > 0)
                                sub.SetData("SubsetType", "Static");
                            else
                                sub.SetData("SubsetType", "All");

                            _model?.AddObject(sub);

                            // Subsets link to the dimension whatever the "HIE" setting is.
                            dim.AddRelationship(typeof(DimensionSubset), sub);

                            if (_settings.Contains("HIE"))
                                hier.AddRelationship(typeof(HierarchySubset), sub);

                            // Add throws on a duplicate key, so two subsets with the same
                            // flattened unique name abort population.
                            _subsetCache.Add(sub.UniqueName, sub);
                        }
                    }

                    // Elements arrive only with the "ELE" setting, at most 100 per hierarchy.
                    if (hierarchy.Elements != null)
                    {
                        foreach (var element in hierarchy.Elements)
                        {
                            // Same flattening as hierarchies: "[Region].[Region].[North]" becomes
                            // "Region@Region@North".
                            var elem = new Element(element.Name)
                            {
                                UniqueName = element.UniqueName.Replace("].[", "@").Replace("[", "").Replace("]", ""),
                                Description = string.Empty
                            };

                            // Consolidated maps to "C", string to "S" and numeric to "N". Any
                            // other type leaves the code empty.
                            switch (element.Type)
                            {
                                case ElementType.Consolidated:
                                    elem.ElementType = "C";
                                    break;
                                case ElementType.String:
                                    elem.ElementType = "S";
                                    break;
                                case ElementType.Numeric:
                                    elem.ElementType = "N";
                                    break;
                                default:
                                    elem.ElementType = "";
                                    break;
                            }

                            // Element attributes are indexed directly, so Attributes must not be
                            // null here.
                            if (element.Attributes.ContainsKey("Picklist"))
                            {
                                // The cast throws if the stored Picklist value is not a string.
                                elem.DimPicklist = (string)element.Attributes["Picklist"];
                            }

                            // Elements link to the dimension, not the hierarchy, so elements of
                            // every hierarchy collect under one dimension.
                            dim.AddRelationship(typeof(DimensionElement), elem);

                            _model?.AddObject(elem);
                        }
                    }
                }
            }

            return dim;
        }

        public void Populate()
        {
            if (!_settings.Contains("DIM"))
                return;
           
            // Entries with a null or empty name are skipped entirely.
            foreach (var dimension in _dimensions.Where(x=>!string.IsNullOrEmpty(x.Name)))
            {
                var dim = PopulateSingle(dimension);
                // For a repeated unique name the first dimension stays cached. Later ones are
                // still built and added to the model.
                if (!_dimensionCache.ContainsKey(dim.UniqueName))
                    _dimensionCache.Add(dim.UniqueName, dim);
            }

            // The logged count includes the nameless entries that were skipped.
            _logger.Info($"Populated {_dimensions.Count()} Dimensions");
        }

        public void LoadSecurity(Integration.Services.Api.AuthenticationDetails details)
        {
            try
            {
                // Security needs both "QSON" and "DIM". Without either, the method returns
                // silently with no warning.
                if (!_settings.Contains("QSON"))
                    return;

                if (!_settings.Contains("DIM"))
                    return;

                var n = new FileClient(details).Get("Dimensions/$count").Content;
                // The dimension count is fetched first so the security query can be split into
                // batches of _paBatchSize dimensions; a non-numeric reply makes int.Parse throw
                // into the catch.
                var secClient = new MDXClient(details);
                var view = new MDXView { MDX = Queries.DIMENSION_SECURITY_BATCH};
                // Each cellset returned covers one batch of dimensions.
                var cellSets = new CellsetQuery().ExecuteBatchView(view, secClient, int.Parse(n), _paBatchSize);

                foreach (var cellSet in cellSets)
                {
                    var helper = new CellsetHelper(cellSet);

                    // The do-while handles the current cell before MoveNext, so an empty cellset
                    // must be skipped first.
                    if (helper.Any())
                    {
                        do
                        {
                            var value = (string)helper.Current.Value;
                            // Inside a do-while, continue goes straight to the MoveNext condition,
                            // so blank cells are passed over rather than looping forever.
                            if (string.IsNullOrEmpty(value))
                                continue;

                            if (!helper.CurrentRow.Any() || helper.CurrentRow.First() == null ||
                                !helper.CurrentColumn.Any() || helper.CurrentColumn.First() == null)
                            {
                                // A cell without row or column members ends reading of this
                                // cellset only. Later cellsets are still read.
                                break;
                            }
                            // The row member name must equal a cached dimension UniqueName, so
                            // dimensions missing from the cache get no security.
                            if (_dimensionCache.ContainsKey(helper.CurrentRow.First().Name))
                            {
                                // The column member names the security group. When no group has
                                // that name, the null-conditional yields null and no link is made.
                                var security = (CoreObjectSecurity)_model.SecurityGroups
                                    .FirstOrDefault(z => z.Name == helper.CurrentColumn.First().Name)
                                    ?.AddRelationship(typeof(CoreObjectSecurity),
                                        _dimensionCache[helper.CurrentRow.First().Name]);
                                // The cell text is stored as the permission level unchanged.
                                if (security != null)
                                    security.PermissionLevel = value;
                            }
                        } while (helper.MoveNext());
                    }
                }

                // n is the server's total dimension count, not the number of dimensions that
                // received security.
                _logger.Info($"Loaded security details for {n} Dimensions");
            }
            catch (Exception ex)
            {
                // Failures are logged and recorded as a warning on the model, and the method
                // returns normally, so the caller carries on without security.
                _logger.Info("Failed to load dimension security" + ex);
                LogFailureReasonWarning(Integration.Services.Api.FailureReasons.Failures.FailedToLoadDimensionSecurity, _model);
            }
        }

        /// <summary>
        /// Hierarchies are always expanded. Subsets are added inside that expansion only when the
        /// "SUB" setting is present.
        /// </summary>
        private DimensionQuery ExpandDimensionQuery(DimensionQuery x)
        {
            // Elements are expanded only with the "ELE" setting and capped at 100 per hierarchy,
            // so larger hierarchies are listed incompletely.
            return x.ExpandHierarchies(y => y
                .If(_settings.Contains("SUB"), s => s.ExpandSubsets())
                .If(_settings.Contains("ELE"), z => z.ExpandElements(u => u.AddParameter(ODataParameter.Top, "100")), null));
        }
        
    }
}
