/*
 * Reads cube definitions from the server's REST API and turns them into model objects: cubes,
 * rules, dimension links, views with their axes, properties and security. Load (or Debug, one
 * request per cube, when the connection is in debug mode and no cube is named) fills _cubes.
 * Populate then turns each fetched cube into a model object through PopulateSingle and caches it
 * by name. BuildRules, LoadProperties and LoadSecurity depend on that earlier work, so the call
 * order matters. Each feature is switched on by a flag in _settings, such as "CUB", "RUX", "VUE",
 * "SUB", "DIM" and "QSON".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FileReader;
using Integration.Services.Api;
using Integration.Services.Api.Cellset;
using Integration.Services.Api.Cubes;
using Integration.Services.Api.Dimensions;
using Integration.Services.Api.FailureReasons;
using Integration.Services.Api.Hierachies;
using Integration.Services.Api.MDXViews;
using Integration.Services.Api.Members;
using Integration.Services.Api.Subsets;
using Integration.Services.Api.Views;
using Integration.Services.Clients;
using Integration.Services.Clients.Cellsets;
using Integration.Services.Clients.v1.Cubes;
using Integration.Services.Clients.v1.Dimensions;
using Integration.Services.Clients.v1.Files;
using Integration.Services.Clients.v1.Hierarchies;
using Integration.Services.Clients.v1.Subsets;
using Integration.Services.Clients.v1.Views;
using Integration.Services.Helpers;
using DordaTix.Interpreters;
using DordaTix.Interpreters.Api;
using Fenletia.Connections;
using RalroRex.Common;

namespace TM1.Api
{
    public class CubeInterpreter : BaseInterpreter
	{
		private readonly Model _model;
		/// <summary>
		/// Cube cache is written by Populate and read by LoadProperties and LoadSecurity; the
		/// dimension and subset caches are only read here, so they must already be filled when
		/// PopulateSingle runs.
		/// </summary>
		private readonly Dictionary<string, Cube> _cubeCache;
		private readonly Dictionary<string, Dimension> _dimensionCache;
		private readonly Dictionary<string, Subset> _subsetCache;
		private readonly string[] _settings;
		/// <summary>
		/// Number of items per batched server call, passed to BatchExecute and ExecuteBatchView
		/// together with the total cube count.
		/// </summary>
		private readonly int _paBatchSize;
		private readonly Connection _connection;
		/// <summary>
		/// Null until Load or Debug assigns it; Populate, BuildRules and LoadProperties enumerate
		/// it afterwards.
		/// </summary>
		private IEnumerable<Integration.Services.Api.Cubes.Cube> _cubes;
		private readonly IQDLogger _logger;

		public CubeInterpreter(Connection connection, Model model, Dictionary<string, Cube> cubeCache, Dictionary<string, Dimension> dimensionCache, Dictionary<string, Subset> subsetCache, IQDLogger logger, string[] settings, int paBatchSize = 10, bool agent = false) : base(logger, agent)
		{
			_connection = connection;
			_model = model;
			_cubeCache = cubeCache;
			_dimensionCache = dimensionCache;
			_subsetCache = subsetCache;
			_logger = logger;
			_settings = settings;
			_paBatchSize = paBatchSize;
		}

		/// <summary>
		/// Without the "CUB" flag this returns an empty list and leaves _cubes unset; Populate
		/// checks the same flag, so it never touches the null field.
		/// </summary>
		public IEnumerable<Integration.Services.Api.Cubes.Cube> Load(AuthenticationDetails details, string cubeName = null)
		{
			if (!_settings.Contains("CUB"))
				return new List<Integration.Services.Api.Cubes.Cube>();

			//Find the number of Cubes to load, PA calls are limited to 10.
			var cubeCount = new FileClient(details).Get("Cubes/$count").Content;

			// The count arrives as text and is parsed with int.Parse when batching, so non-numeric
			// content makes the call throw.
			var client = new CubesClient(details);
			var query = new CubeQuery();
			if (!String.IsNullOrEmpty(cubeName))
			{
				// The cube name is quoted to form the entity key, and the count is forced to "1"
				// so batching asks for exactly one cube.
				query = query.Single($"'{cubeName}'");
				cubeCount = "1";
			}
			// The per-cube debug path is used only for full loads; a single named cube always goes
			// through the batched query.
			if (_connection.Debug && string.IsNullOrEmpty(cubeName))
			{
				_cubes = Debug(client);
			}
			else
			{
				// "RUX" selects Rules, otherwise only LastSchemaUpdate is selected; "VUE" expands
				// views, and inside them "SUB" expands the column, row and title subsets with
				// their MDX expression, filter and hierarchy names; "DIM" expands dimension names.
				_cubes = query.If(_settings.Contains("RUX"), x => x.Select("Rules"), x => x.Select("LastSchemaUpdate")).If(_settings.Contains("VUE"), x => x.ExpandViews(y => y.If(_settings.Contains("SUB"), z => z.ExpandColumns(u => u.Select(new SubsetProperties[] { SubsetProperties.MdxSetExpression, SubsetProperties.Filter }).ExpandHierarchy(i => i.Select(HierarchyProperties.UniqueName, HierarchyProperties.Name))).ExpandRows(u => u.Select(new SubsetProperties[] { SubsetProperties.MdxSetExpression, SubsetProperties.Filter }).ExpandHierarchy(i => i.Select(HierarchyProperties.UniqueName, HierarchyProperties.Name))).ExpandTitles(u => u.Select(new SubsetProperties[] { SubsetProperties.MdxSetExpression, SubsetProperties.Filter }).ExpandHierarchy(i => i.Select(HierarchyProperties.UniqueName, HierarchyProperties.Name)))))).If(_settings.Contains("DIM"), x => x.ExpandDimensions(y => y.Select(DimensionProperties.UniqueName, DimensionProperties.Name))).BatchExecute(client, int.Parse(cubeCount), _paBatchSize);
			}

			_logger.Info($"Loaded {_cubes.Count()} Cubes");

			return _cubes;
		}

		/// <summary>
		/// Fetches all names in one call, then builds the same expansion as Load for each cube
		/// separately, logging around each one so the log shows which cube a failure belongs to.
		/// </summary>
		public IEnumerable<Integration.Services.Api.Cubes.Cube> Debug(CubesClient client)
		{
			_logger.Info("Attempting to load all cube names");

			var cubeNames = new CubeQuery().Select(CubeProperties.Name).Execute(client).Select(x => x.Name);

			var cubes = new List<Integration.Services.Api.Cubes.Cube>();
			_logger.Info("Loaded all cube names");
			foreach (var c in cubeNames)
			{
				_logger.Info("Attempting to info for cube - " + c);
				var query =
					new CubeQuery()
						.Single($"'{c}'")
						.If(_settings.Contains("RUX"), x => x.Select("Rules"), x => x.Select("LastSchemaUpdate"))
						.If(_settings.Contains("VUE"), x => x.ExpandViews(y => y.If(_settings.Contains("SUB"), z => z.ExpandColumns(u => u
								.Select(new SubsetProperties[] { SubsetProperties.MdxSetExpression, SubsetProperties.Filter })
								.ExpandHierarchy(i => i.Select(HierarchyProperties.UniqueName, HierarchyProperties.Name))).ExpandRows(u => u
								.Select(new SubsetProperties[] { SubsetProperties.MdxSetExpression, SubsetProperties.Filter })
								.ExpandHierarchy(i => i.Select(HierarchyProperties.UniqueName, HierarchyProperties.Name))).ExpandTitles(u => u
								.Select(new SubsetProperties[] { SubsetProperties.MdxSetExpression, SubsetProperties.Filter })
								.ExpandHierarchy(i => i.Select(HierarchyProperties.UniqueName, HierarchyProperties.Name))))))
						.If(_settings.Contains("DIM"), x => x.ExpandDimensions(y => y.Select(DimensionProperties.UniqueName, DimensionProperties.Name)));
				_logger.Info("Loaded info for cube - " + c);
				// First() throws if the server returns no cube for a name.
				cubes.Add(query.Execute(client).First());
			}

			return cubes;
		}

		public Cube PopulateSingle(Integration.Services.Api.Cubes.Cube cube)
		{
			//Create Cube
			var cubeObject = new Cube(_model) { Name = cube.Name, SourceFile = cube.Name + ".cub" };
			// Names beginning with "}" get no UniqueName; all other cubes use their name as it is.
			if(!cubeObject.Name.StartsWith("}"))
				cubeObject.UniqueName = cube.Name;

			_logger.Info("Processing Cube " + cubeObject.Name);

			// MinValue and MaxValue are both treated as "no timestamp", so LastUpdateFile stays
			// unset for them.
			if (cube.LastSchemaUpdate != DateTime.MinValue && cube.LastSchemaUpdate != DateTime.MaxValue)
				cubeObject.LastUpdateFile = cube.LastSchemaUpdate;

			_model?.AddObject(cubeObject, false);

			//Create rule
			if (_settings.Contains("RUX"))
			{
				// The rule's Name equals the cube name, and BuildRules relies on that to find it
				// again.
				var rule = new Rule() {Name = cube.Name, SourceFile = cube.Name};
				if (cube.LastSchemaUpdate != DateTime.MinValue && cube.LastSchemaUpdate != DateTime.MaxValue)
					rule.LastUpdateFile = cube.LastSchemaUpdate;
				_model.AddObject(rule, false);
				_logger.Info($"Added Rule for Cube - {cubeObject.Name}");
			}

			if (cube.Dimensions != null)
			{
				// index rises only for dimensions found in the cache, so SortOrder has no gaps:
				// with A cached, B missing and C cached, A gets 0 and C gets 1.
				int index = 0;
				foreach (var dimension in cube.Dimensions)
				{
					if (dimension.Name != string.Empty && dimension.UniqueName != string.Empty)
					{
						_logger.Info($"Added Dimension for Cube - {cubeObject.Name}");
						// Brackets are stripped before the lookup, so "[Region]" becomes the key
						// "Region"; dimensions missing from the cache are skipped without a log
						// entry.
						if(_dimensionCache.ContainsKey(dimension.UniqueName.Replace("[", "").Replace("]", "")))
						{
							var  r = cubeObject.AddRelationship(typeof(CubeDimension), _dimensionCache[dimension.UniqueName.Replace("[", "").Replace("]", "")]);
							r.SetData("SortOrder", index);
							index++;
						}
					}
				}
			}

			if (cube.Views != null)
			{
				foreach (var view in cube.Views)
				{
					// The type string picks the file extension: for cube "Sales" and view
					// "Default", a native view gets "Sales}vues\Default.vue" and an MDX view gets
					// "Sales}vues\Default.xbv" (the doubled brace is a literal "}").
					var isZView = view.Type == "#ibm.tm1.api.v1.MDXView";
					var viewObject = new NativeView(cubeObject)
					{
						Name = view.Name,
						SuppressEmptyColumns = view.SuppressEmptyColumns,
						SuppressEmptyRows = view.SuppressEmptyRows,
						FormatString = view.FormatString,
						Mdx = view.Mdx,
						UniqueName = cube.Name + "@" + view.Name,
						SourceFile = $"{cube.Name}}}vues\\{view.Name}{(isZView ? ".xbv" : ".vue")}"
					};
					_logger.Info($"Processing View {view.Name} of type {view.Type}");
					_model.AddObject(viewObject, false);
					cubeObject.AddRelationship(typeof(CubeView), viewObject);
					// Views that have MDX text get their axes by parsing that text, and those axes
					// carry dimension names only, with no subset link; views without MDX use the
					// expanded subset data in the branch below.
					if (!string.IsNullOrEmpty(viewObject.Mdx))
					{
						var parser = new MdxQueryParser();
						var mdxQuery = parser.ExtractTermsAndBuildQuery(viewObject.Mdx);
						foreach (var title in mdxQuery.Titles)
						{
							if (!string.IsNullOrEmpty(title.Dimension))
							{
								var viewTitle = viewObject.AddTitle(viewObject.Name, title.Dimension);
									
								viewTitle.SetDimension(title.Dimension);
								viewObject.AddRelationship(typeof(ViewTitleElement), viewTitle);
							}
						}

						foreach (var rowAxis in mdxQuery.Rows)
						{
							if (!string.IsNullOrEmpty(rowAxis.Dimension))
							{
								var viewRow = viewObject.AddRow(viewObject.Name, rowAxis.Dimension);
								viewRow.SetDimension(rowAxis.Dimension);
								viewObject.AddRelationship(typeof(ViewRowElement), viewRow);
							}
						}

						foreach (var columnAxis in mdxQuery.Columns)
						{
							if (!string.IsNullOrEmpty(columnAxis.Dimension))
							{
								var viewColumn = viewObject.AddColumn(viewObject.Name, columnAxis.Dimension);
								viewColumn.SetDimension(columnAxis.Dimension);
								viewObject.AddRelationship(typeof(ViewColumnElement), viewColumn);
							}
						}
					}
					else
					{
						if (view.Titles != null)
						{
							foreach (var title in view.Titles)
							{
								if (title.Subset != null)
								{
									// Named by hierarchy; the UniqueName cube@view@subset keeps
									// titles from different views apart.
									var viewTitle = new ViewTitle(_model)
									{
										Name = title.Subset.Hierarchy.Name,
										UniqueName = cube.Name + "@" + view.Name + "@" + title.Subset.Name,
										SubsetName = title.Subset.Name
									};
									// Turns the subset's unique name into the subset cache key,
									// e.g. "[Region].[Europe]" becomes "Region@Europe".
									var key = title.Subset.UniqueName.Replace("].[", "@").Replace("[", "").Replace("]", "");

									_model.AddObject(viewTitle, false);
									viewTitle.SetDimension(title.Subset.Hierarchy.Name);
									viewObject.AddRelationship(typeof(ViewTitleElement), viewTitle);
									if (viewTitle.UniqueName != string.Empty)
									{
										// A link to the subset object is made only when that key
										// is cached; otherwise the title keeps only its dimension.
										if (_subsetCache.ContainsKey(key))
										{
											viewTitle.AddRelationship(typeof(ViewElementSubset), _subsetCache[key]);
										}
											
									}
								}
							}
						}

						if (view.Columns != null)
						{
							foreach (var col in view.Columns)
							{
								if (col.Subset != null)
								{
									var viewCol = new ViewAxisSelection(_model)
									{
										Name = col.Subset.Hierarchy.Name,
										UniqueName = cube.Name + "@" + view.Name + "@" + col.Subset.Name,
										SubsetName = col.Subset.Name
									};
									// Same key format as for titles; columns and rows use
									// ViewAxisSelection rather than ViewTitle.
									var key = col.Subset.UniqueName.Replace("].[", "@").Replace("[", "").Replace("]", "");

									_model.AddObject(viewCol, false);
									viewCol.SetDimension(col.Subset.Hierarchy.Name);
									viewObject.AddRelationship(typeof(ViewColumnElement), viewCol);

									if (key != string.Empty)
									{
										if (_subsetCache.ContainsKey(key))
										{
											viewCol.AddRelationship(typeof(ViewElementSubset), _subsetCache[key]);
										}

									}
									
								}
							}
						}

						if (view.Rows != null)
						{
							foreach (var row in view.Rows)
							{
								if (row.Subset != null)
								{
									var viewRow = new ViewAxisSelection(_model)
									{
										Name = row.Subset.Hierarchy.Name,
										UniqueName = cube.Name + "@" + view.Name + "@" + row.Subset.Name,
										SubsetName = row.Subset.Name
									};
									var key = row.Subset.UniqueName.Replace("].[", "@").Replace("[", "").Replace("]", "");

									_model.AddObject(viewRow, false);
									viewRow.SetDimension(row.Subset.Hierarchy.Name);
									viewObject.AddRelationship(typeof(ViewRowElement), viewRow);
									if (key != string.Empty)
									{
										if (_subsetCache.ContainsKey(key))
										{
											viewRow.AddRelationship(typeof(ViewElementSubset), _subsetCache[key]);
										}
									}
									
								}
							}
						}
					}
				}

			}

			_logger.Info("Finished processing Cube " + cubeObject.Name);

			return cubeObject;
		}

		/// <summary>
		/// Cubes with empty names are skipped. When names repeat, every copy is added to the model,
		/// but only the first one is cached.
		/// </summary>
		public void Populate()
		{
			if (!_settings.Contains("CUB"))
				return; 
			foreach (var cube in _cubes.Where(x => !string.IsNullOrEmpty(x.Name)))
			{
				var cubeObject = PopulateSingle(cube);
				if (!_cubeCache.ContainsKey(cubeObject.Name))
					_cubeCache.Add(cubeObject.Name, cubeObject);
			}

			_logger.Info("Finished Populating Cubes");
			// The count includes any nameless cubes that were skipped above.
			_logger.Info($"Populated {_cubes.Count()} Cubes");
		}

		/// <summary>
		/// Needs Populate to have run first, because it looks up Rule objects in the model by cube
		/// name.
		/// </summary>
		public void BuildRules()
		{
			//If rules is not present we do not parse script
			if (_settings.Contains("RUX") && _cubes != null)
			{
				foreach (var cube in _cubes)
				{
					_logger.Info("Parsing Rule File for Cube - " + cube.Name);
					// Linear scan over all model objects for each cube.
					var rule = _model.Objects.FirstOrDefault(x => typeof(Rule) == x.GetType() && x.Name == cube.Name) as Rule;
					if (rule != null)
					{
						((IFileParsing)rule).ProcessFile(new FileDetails("") {RawFile = cube.Rules ?? String.Empty, FullName = rule.SourceFile, Name = rule.SourceFile, IsApi = true });
					}
				}
			}
		}

		/// <summary>
		/// Requires both "QSON" and "CUB", and needs the cube cache filled by Populate. Any
		/// exception is caught, logged and recorded as a failure warning, so a failure here doesn't
		/// stop the caller.
		/// </summary>
		public void LoadProperties(AuthenticationDetails details)
		{
			try
			{
				if (!_settings.Contains("QSON") || !_settings.Contains("CUB"))
					return;
				//Find the number of Cubes to load, PA calls are limited to 10.
				var cubeCount = new FileClient(details).Get("Cubes/$count").Content;

				var client = new MDXClient(details);
				var mdx = new MDXView
				{
					MDX = Queries.CUBE_PROPERTIES_BATCH
				};

				// Each returned cellset is walked cell by cell: column members are cube names and
				// row members are property names.
				var properties = new CellsetQuery().ExecuteBatchView(mdx, client, int.Parse(cubeCount), _paBatchSize);

				foreach (var cell in properties)
				{
					var helper = new CellsetHelper(cell);
					if (helper.Any())
					{
						do
						{
							var value = (string) helper.Current.Value;
							if (string.IsNullOrEmpty(value))
								continue;

							if (!(helper.CurrentRow.Any() && helper.CurrentRow.First() != null &&
							      helper.CurrentColumn.Any() && helper.CurrentColumn.First() != null))
								break;

							var objectKey = helper.CurrentColumn.First().Name;
							if (_cubeCache.ContainsKey(objectKey))
							{
								var cubeObject = _cubeCache[objectKey];
								// UniqueName combines cube and property, e.g. "Sales@Owner", and
								// the cell text becomes the value.
								var prop = new Property
								{
									Name = helper.CurrentRow.First().Name, 
									UniqueName = $"{cubeObject.Name}@{helper.CurrentRow.First().Name}", 
									PropertyValue = value
								};
								_model.AddObject(prop);
								cubeObject.AddRelationship(typeof(CubeProperty), prop);
							}
						} while (helper.MoveNext());
					}
				}

				_logger.Info($"Populated properties for {_cubes.Count()} Cubes");
			}
			catch (Exception e)
			{
				_logger.Info("Failed to load cube properties" + e);
				this.LogFailureReasonWarning(Failures.CubePropertyError, _model);
			}
		}

		/// <summary>
		/// Mirrors LoadProperties with the axes swapped: row members are cube names and column
		/// members are security group names, and the cell text is the permission level.
		/// </summary>
		public void LoadSecurity(AuthenticationDetails details)
		{
			try
			{
				if (!_settings.Contains("QSON") || !_settings.Contains("CUB"))
					return;
				
				//Find the number of Cubes to load, PA calls are limited to 10.
				var cubeCount = new FileClient(details).Get("Cubes/$count").Content;

				var client = new MDXClient(details);
				var mdx = new MDXView
				{
					MDX = Queries.CUBE_SECURITY_BATCH
				};

				var properties = new CellsetQuery().ExecuteBatchView(mdx, client, int.Parse(cubeCount), _paBatchSize);

				foreach (var cell in properties)
				{
					var helper = new CellsetHelper(cell);
					if (helper.Any())
					{
						do
						{
							var value = (string)helper.Current.Value;
							if (string.IsNullOrEmpty(value))
								continue;

							if (!(helper.CurrentRow.Any() && helper.CurrentRow.First() != null &&
							      helper.CurrentColumn.Any() && helper.CurrentColumn.First() != null))
								break;

							if (_cubeCache.ContainsKey(helper.CurrentRow.First().Name))
							{
								// A group missing from the model gives null, so no security
								// relationship is created for that cell.
								var group = _model.SecurityGroups.FirstOrDefault(z => z.Name == helper.CurrentColumn.First().Name); 
								var sec = (CoreObjectSecurity)group?.AddRelationship(typeof(CoreObjectSecurity), _cubeCache[helper.CurrentRow.First().Name]);
								if (sec != null)
									sec.PermissionLevel = value;
							}
						} while (helper.MoveNext());
					}
				}

				// Reports the server's cube count, not the number of cells applied.
				_logger.Info($"Populated security details for {cubeCount} Cubes");
			}
			catch (Exception e)
			{
				_logger.Info("Failed to load cube security" + e);
				this.LogFailureReasonWarning(Failures.CubeSecurityError, _model);
			}
		}
	}
}
