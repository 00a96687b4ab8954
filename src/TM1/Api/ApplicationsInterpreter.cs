/*
 * Builds Application objects in the model from two kinds of MDX query, both run through one
 * MDXClient, and does nothing unless the settings hold "QSON". The first query yields cells whose
 * row member is an application name and whose column member is a metadata key such as "#Desc".
 * Each distinct name becomes one Application added to the model. Then, for each application, an
 * item query returns rows named "TYPE:id", which are resolved to model objects and related to the
 * application. "#CustomAppGroup" cells place those items into groups named "application@group".
 * Any exception stops the whole load, is logged and is recorded as an applications failure on the
 * model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenletia.Connections;
using TM1;
using RalroRex.Common;
using Integration.Services.Api;
using Integration.Services.Api.Members;
using Integration.Services.Clients;
using DordaTix.Interpreters.Api;
using Integration.Services.Helpers;
using Integration.Services.Api.Chores;
using Integration.Services.Clients.Cellsets;
using Integration.Services.Clients.v1.Chores;
using Attribute = TM1.Attribute;

namespace TM1.Api
{
    public class ApplicationsInterpreter : BaseInterpreter
    {
        /// <summary>
        /// Model that receives the Application objects and from which chores, cubes, dimensions and
        /// processes are looked up by name; those objects must already be in it for item rows to
        /// link.
        /// </summary>
        private readonly Model _model;
        private readonly IQDLogger _logger;
        /// <summary>
        /// Setting switches checked by exact entry match; without "QSON" Load returns at once.
        /// </summary>
        private readonly string[] _settings;
        private readonly Connection _connection;

        public ApplicationsInterpreter(Connection connection, Model model, IQDLogger logger, string[] settings, bool agent) : base(logger, agent)
        {
            _connection = connection;
            _model = model;
            _logger = logger;
            _settings = settings;
        }

        /// <summary>
        /// Never throws: every failure in either pass is caught below, and objects added to the
        /// model before the failure remain there.
        /// </summary>
        public void Load(AuthenticationDetails details)
        {
            try
            {
                if (!_settings.Contains("QSON"))
                    return; //ie no AF2- Ignore
                var c = new MDXClient(details);
                var cellset = new CellsetQuery().ExecuteView(new Integration.Services.Api.MDXViews.MDXView { MDX = Queries.LOAD_APPLICATIONS }, c);
                var cellsetHelper = new CellsetHelper(cellset);
                // No cells means no applications, so return before the success log line.
                if (!cellsetHelper.Any())
                    return;
                var applicationCache = new Dictionary<string, Application>();
                // The do/while handles the current cell before the first MoveNext, so the cell the
                // helper is on after Any is not skipped.
                do
                {
                    // A missing row or column member ends the scan with break, so any later cells
                    // are not read.
                    if (!cellsetHelper.CurrentRow.Any() || cellsetHelper.CurrentRow.First() == null ||
                        !cellsetHelper.CurrentColumn.Any() || cellsetHelper.CurrentColumn.First() == null)
                        break;

                    var CurrentApplication = cellsetHelper.CurrentRow.First().Name;
                    var metaData = cellsetHelper.CurrentColumn.First().Name;
                    // A cell value that is not a string makes this cast throw
                    // InvalidCastException, which aborts the whole load through the catch; a null
                    // value stays null.
                    var value = (string)cellsetHelper.Current.Value;

                    // One Application per distinct row name, added to the model only on first
                    // sight; e.g. cells (A, #Desc) and (A, #Owner) fill both fields of the same
                    // object.
                    if(!applicationCache.ContainsKey(CurrentApplication))
                    {
                        applicationCache.Add(CurrentApplication, new Application() { Name = CurrentApplication});
                        _model.AddObject(applicationCache[CurrentApplication]);
                    }

                    // Unknown keys are ignored, and a repeated key for the same application leaves
                    // the last value read.
                    switch (metaData)
                    {
                        case "#Desc":
                            applicationCache[CurrentApplication].Description = value;
                            break;
                        case "#DocumentName":
                            applicationCache[CurrentApplication].DocumentName = value;
                            break;
                        case "#DocumentLink":
                            applicationCache[CurrentApplication].DocumentURL = value;
                            break;
                        case "#Owner":
                            applicationCache[CurrentApplication].Owner = value;
                            break;
                        case "#Users":
                            applicationCache[CurrentApplication].Users = value;
                            break;
                    }

                }
                while (cellsetHelper.MoveNext());

                // Second pass: one item query per application, with the name substituted into the
                // query text by string.Format; the caches below are rebuilt for each application.
                foreach (var application in applicationCache.Keys)
                {
                    var cellset2 = new CellsetQuery().ExecuteView(new Integration.Services.Api.MDXViews.MDXView { MDX = string.Format(Queries.GET_APPLICATION_ITEMS,application) }, c);
                    var cellsetHelper2 = new CellsetHelper(cellset2);
                    // itemCache maps a row name like "DIM:Region" to its model object,
                    // appItemCache holds that item's document fields, and groupsById maps the row
                    // name to its group name.
                    var itemCache = new Dictionary<string, RalroRex.xObject>();
                    var appItemCache = new Dictionary<string, ApplicationItem>();
                    var groupsById = new Dictionary<string, string>();
                    if (!cellsetHelper2.Any())
                        continue;
                    do
                    {

                        if (!cellsetHelper2.CurrentRow.Any() || cellsetHelper2.CurrentRow.First() == null ||
                            !cellsetHelper2.CurrentColumn.Any() || cellsetHelper2.CurrentColumn.First() == null)
                            break;

                        var applicationItem = cellsetHelper2.CurrentRow.First().Name;
                        var metaData = cellsetHelper2.CurrentColumn.First().Name;
                        
                        //Ignore any tuples which don't have the required format for ID
                        if (!applicationItem.Contains(':'))
                            continue;

                        // Only the text around the first colon counts: "DIM:Region" gives type
                        // "DIM" and id "Region", and "PRO:a:b" gives id "a".
                        var applicationItemType= applicationItem.Split(':')[0];
                        var id = applicationItem.Split(':')[1];
                        var value = (string)cellsetHelper2.Current.Value;
                        // Resolution runs once per row name; a row whose type matches no branch,
                        // or whose attribute or element is absent, adds nothing and is tried again
                        // on its next cell.
                        if (!itemCache.ContainsKey(applicationItem))
                        {
                            //Add Object and relationship to application depending on the object type
                            //Find the object in the model
                            if (applicationItemType == "CHO")
                            {
                                itemCache.Add(applicationItem, _model.GetObject<Chore>(id));
                                applicationCache[application].AddRelationship(typeof(ApplicationChore), itemCache[applicationItem]);
                            }
                            else if (applicationItemType == "CUB")
                            {
                                itemCache.Add(applicationItem, _model.GetObject<Cube>(id));
                                applicationCache[application].AddRelationship(typeof(ApplicationCube), itemCache[applicationItem]);
                            }
                            else if (applicationItemType == "DIM")
                            {
                                itemCache.Add(applicationItem, _model.GetObject<Dimension>(id));
                                applicationCache[application].AddRelationship(typeof(ApplicationDimension), itemCache[applicationItem]);
                            }
                            else if (applicationItemType == "DIM-ATTRIBUTE")
                            {
                                // Attribute and element ids hold dimension and member split by
                                // '>', e.g. "Region>North"; an id without '>' makes the index
                                // throw and aborts the load.
                                var dimension = id.Split('>')[0];
                                var name = id.Split('>')[1];

                                var dim = _model.GetObject<Dimension>(dimension);
                                // The attribute is linked only if the dimension has one with that
                                // exact name; the first match is used.
                                if (dim.Attributes.Any(x => x.Name == name))
                                {
                                    itemCache.Add(applicationItem, dim.Attributes.First(x => x.Name == name));
                                    applicationCache[application].AddRelationship(typeof(ApplicationAttribute), itemCache[applicationItem]);
                                }
                            }
                            else if (applicationItemType == "DIM-ELEMENT")
                            {
                                var dimension = id.Split('>')[0];
                                var name = id.Split('>')[1];

                                var dim = _model.GetObject<Dimension>(dimension);
                                if (dim.Elements.Any(x => x.Name == name))
                                {
                                    itemCache.Add(applicationItem, dim.Elements.First(x => x.Name == name));
                                    applicationCache[application].AddRelationship(typeof(ApplicationElement), itemCache[applicationItem]);
                                }
                            }
                            else if (applicationItem.StartsWith("PRO"))
                            {
                                itemCache.Add(applicationItem, _model.GetObject<Process>(id));
                                applicationCache[application].AddRelationship(typeof(ApplicationProcess), itemCache[applicationItem]);
                            }

                        }

                        // Metadata is kept only for rows that resolved to a model object; other
                        // rows are ignored here.
                        if (itemCache.ContainsKey(applicationItem))
                        {
                            if (!appItemCache.ContainsKey(applicationItem))
                            {
                                appItemCache.Add(applicationItem,new ApplicationItem(_model));
                                appItemCache[applicationItem].Name = appItemCache[applicationItem].Name;
                            }


                            // The group name is collected for the grouping step after the scan;
                            // the other keys fill the item's document fields, the last value read
                            // winning.
                            if (metaData == "#CustomAppGroup")
                            {
                                if (!groupsById.ContainsKey(value))
                                {
                                    groupsById.Add(applicationItem, value);
                                }
                            }
                            else if (metaData == "#DocumentName")
                                appItemCache[applicationItem].DocumentName = value;
                            else if (metaData == "#DocumentLink")
                                appItemCache[applicationItem].DocumentURL = value;
                            else if (metaData == "#Desc")
                                appItemCache[applicationItem].Description = value;
                        }
                        
                    }
                    while (cellsetHelper2.MoveNext());

                    // Only resolved items that have a collected group name are attached to a
                    // group; the rest stay linked to the application alone.
                    foreach (var currentApp in itemCache.Keys)
                    {
                        RalroRex.xObject item = itemCache[currentApp];
                        Application app = applicationCache[application];

                        if(groupsById.ContainsKey(currentApp))
                        {
                            //Add group and relationship if not in the model currently
                           
                            string group = groupsById[currentApp];
                            var appItem = appItemCache[currentApp];
                            // Groups are named by application and group joined with '@', e.g.
                            // application "Sales" and group "Plan" give "Sales@Plan"; a group is
                            // created only when the application has none with that name.
                            if (app.ApplicationGroups.All(x => x.Name != application + "@" + group))
                            {
                                var newGroup = new ApplicationGroup(_model);
                                newGroup.Name = application + "@" + group;
                                newGroup.UniqueName = newGroup.Name;
                                app.AddApplicationGroup(newGroup);
                            }
                            var appGroup = app.ApplicationGroups.First(x => x.Name == application + "@" + group);
                            
                            //Rename the application item to include the group and then add it to the group
                            appItem.Name = application + "@" + group + "@" + item.Name;
                            appGroup.AddApplicationItem(appItem.Name, appItem.Description, appItem.DocumentName, appItem.DocumentURL, "", "");


                        }

                    }



                }

                _logger.Info("Created Applications");
            }
            catch (Exception x)
            {
                // Logged at Info with the full exception text, then recorded as a failure reason
                // on the model.
                _logger.Info("Failed to load applications " + x);
                LogFailureReasonWarning(Integration.Services.Api.FailureReasons.Failures.ApplicationsFailure, _model);
            }
        }
    }
}
