/*
 * Builds a TM1Diagram of a model's applications and the flows between them, using shared cube
 * names as the link. CalculateDiagram first indexes the applications marked IncludeInDiagrams by
 * cube name and by application name, adding one node per application. It then adds flows between
 * the applications that own each indexed cube and those owning its source cubes, target cubes and
 * view-sourced processes, plus flows from external data sources when IncludeExternalDataSources is
 * set. When external mappings are shown, it adds nodes for the other contexts and flows into the
 * local applications, routed through a data-source node when one exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RalroRex;
using RalroRex.Diagrams;
using DordaTix.Graphics;

namespace TM1.Applications.Graphics
{
    public class ApplicationDiagram
    {
        /// <summary>
        /// This is the list of the applications classified by the cube use.
        /// Because one cube can be shared by many applications, this list will help to know the dependencies between applications.
        /// </summary>
        Dictionary<string, Tuple<Cube, List<Application>>> ApplicationsByCube = new Dictionary<string, Tuple<Cube, List<Application>>>();

        /// <summary>
        /// Keyed by application name, each entry holds the application and every cube it lists, in
        /// loop order.
        /// </summary>
        Dictionary<string, Tuple<Application, List<Cube>>> CubesByApplications = new Dictionary<string, Tuple<Application, List<Cube>>>();

        bool _externalDatasources = true;
        bool _contextLineVisible = true;

        public Guid ContextID { get; set; }

        public string Name { get; set; }


        public bool IncludeExternalDataSources
        {
            get{
                return _externalDatasources;
            }
            set
            {
                _externalDatasources = value;
            }
        }

        public bool ContextLineVisible
        {
            get
            {
                return _contextLineVisible;
            }
            set
            {
                _contextLineVisible = value;
            }
        }

        /// <summary>
        /// The diagram and both dictionaries are instance fields, so calling CalculateDiagram again
        /// on the same instance adds to what earlier calls built.
        /// </summary>
        public TM1Diagram Diagram = new TM1Diagram();

        /// <summary>
        /// Calculates the applications diagram, getting the cubes as reference.
        /// By default it will include nodes not mapped to the context
        /// </summary>
        /// <param name="model"></param>
        public void CalculateDiagram(Model model, bool pShowExternalMappings = true)
        {
            try
            {
                //Initialize the diagram
                ContextID = model.ID;
                Diagram.Name = string.Format(" tm1 model '{0}' application diagram", model.Name);
                Diagram.Description = string.Format("This diagram show the application environment for the '{0}' tm1 model", model.Name);
                Diagram.DoubleArrowFlows = true;
                // The diagram-level style is parsed from a semicolon-delimited attribute string
                // that sets a left-to-right layout and remincross.
                Diagram.DiagramStyle = new ElementStyle{ DelimiterCharacter = ';' }.FromString("rankdir=LR;remincross=true");

                Diagram.SetStyle(Diagram.TM1Styles.Application, typeof(Application));
                Diagram.SetStyle(Diagram.TM1Styles.ProcessDataSource, typeof(ProcessDataSource));
                Diagram.SetStyle(Diagram.TM1Styles.OdbcDataSource, typeof(OdbcDataSource));
                Diagram.SetStyle(Diagram.TM1Styles.OtherDataSource, typeof(OtherDataSource));
                Diagram.SetStyle(Diagram.TM1Styles.TextDataSource, typeof(TextDataSource));
                Diagram.SetStyle(Diagram.TM1Styles.SubsetDataSource, typeof(SubsetDataSource));
                // One shared summary-flow style, with URLActive turned off, is used for every
                // cube-derived flow.
                ElementStyle FlowStyles = Diagram.TM1Styles.SummaryFlow;
                FlowStyles.URLActive = false;

                // The dashed grey cluster exists only when the context line is visible or external
                // mappings are shown; in that case each application is added to the cluster as
                // well as to the diagram.
                NodeCluster AppCluster = null;
                //Check if the context cluster is visible or if should show external mappings
                if (_contextLineVisible | pShowExternalMappings)
                {
                    AppCluster = new NodeCluster("ApplicationCluster") { NodeStyle = new ElementStyle { DelimiterCharacter = ';' }.FromString("color=\"grey\";style=\"dashed\"") };
                    Diagram.AddCluster(AppCluster);
                }

                //Iterate application to get cubes dependency
                var Apps = model.Applications.Where(x => x.IncludeInDiagrams == true);
                foreach (Application App in Apps)
                {
                    if((_contextLineVisible | pShowExternalMappings) && AppCluster != null)
                        AppCluster.AddNode(new DiagramNode(App));
                    foreach (var cube in App.Cubes)
                    {
                        // Both branches leave one entry per cube name, holding the latest Cube
                        // object seen and every application that uses a cube of that name. An
                        // application that lists the same cube twice appears twice.
                        if (ApplicationsByCube.ContainsKey(cube.Name))
                        {
                            var lApps = ApplicationsByCube[cube.Name].Item2;
                            lApps.Add(App);
                            var newAppDef = new Tuple<Cube, List<Application>>(cube, lApps);
                            ApplicationsByCube[cube.Name] = newAppDef;
                        }
                        else
                        {
                            var newAppDef = new Tuple<Cube, List<Application>>(cube, new List<Application>() { App });
                            ApplicationsByCube[cube.Name] = newAppDef;
                        }
                        //Get dependencies by Applications
                        if (CubesByApplications.ContainsKey(App.Name))
                            CubesByApplications[App.Name].Item2.Add(cube);
                        else
                            CubesByApplications[App.Name] = new Tuple<Application, List<Cube>>(App, new List<Cube>() { cube });
                    }
                    // Application nodes are added before any flow, so later AddFlow and GetNode
                    // calls can find them.
                    Diagram.AddNode(new DiagramNode(App));
                }

                //Iterate the dependencies to create the diagram
                foreach (var iApp in ApplicationsByCube)
                {
                    foreach (var AppCube in iApp.Value.Item1.SourceCubes)
                    {
                        // A cube that lists itself as a source is skipped, and only source cubes
                        // used by some included application give flows. For example, if app A uses
                        // cube Sales and Sales is fed by cube Raw, which app B uses, the result is
                        // the flow B to A.
                        if (ApplicationsByCube.ContainsKey(AppCube.Name) && AppCube.Name != iApp.Value.Item1.Name)
                        {
                            // If we found a cube with a similar name in the dictionary we flag the application as dependent on the source application
                            // Here we need to add the connection for both applications
                            foreach (var source in ApplicationsByCube[AppCube.Name].Item2)
                            {
                                foreach (var target in ApplicationsByCube[iApp.Value.Item1.Name].Item2)
                                {
                                    // Pairs with the same application name are dropped, so no
                                    // application gets a flow to itself.
                                    if (source.Name != target.Name)
                                    {
                                        Diagram.AddFlow(source, target, null, FlowStyles, "SummaryFlow");
                                    }
                                    
                                }
                            }

                        }
                    }

                    // Target cubes run the other way: applications owning the current cube flow to
                    // the applications owning each target cube.
                    foreach (var AppCube in iApp.Value.Item1.TargetCubes)
                    {
                        if (ApplicationsByCube.ContainsKey(AppCube.Name) && AppCube.Name != iApp.Value.Item1.Name)
                        {
                            // If we found a cube with a similar name in the dictionary we flag the application as dependent on the source application
                            // Here we need to add the connection for both applications
                            foreach (var source in ApplicationsByCube[AppCube.Name].Item2)
                            {
                                foreach (var target in ApplicationsByCube[iApp.Value.Item1.Name].Item2)
                                {
                                    if (source.Name != target.Name)
                                    {
                                        Diagram.AddFlow(target, source, null, FlowStyles, "SummaryFlow");
                                    }

                                }
                            }

                        }
                    }

                    //Lets propagate
                    //First Only propagate between applications with View as source datasource
                    foreach (var AppCube in iApp.Value.Item1.SourceProcesses)
                    {
                        // Only processes that read a view of an indexed cube give
                        // application-to-application flows. Every other process falls to the else
                        // branch.
                        if (AppCube.DataSource != null && AppCube.DataSource.GetType() == typeof(ViewDataSource) && AppCube.DataSourceLocationRef != null && ApplicationsByCube.ContainsKey(((Cube)AppCube.DataSourceLocationRef).Name))
                        {
                            // If we found a cube with a similar name in the dictionary we flag the application as dependent on the source application
                            // Here we need to add the connection for both applications
                            foreach (var source in ApplicationsByCube[((Cube)AppCube.DataSourceLocationRef).Name].Item2)
                            {
                                foreach (var target in ApplicationsByCube[iApp.Value.Item1.Name].Item2)
                                {
                                    // A process reading a view of its own cube adds no flow.
                                    if (source.Name != target.Name && ((Cube)AppCube.DataSourceLocationRef).Name != iApp.Value.Item1.Name)
                                    {
                                        Diagram.AddFlow(source, target, null, FlowStyles, "SummaryFlow");
                                    }

                                }
                            }

                        }
                        else
                        {
                            if (IncludeExternalDataSources)
                            {
                                // When external sources are included, a process with a non-view
                                // data source gets a flow from that data source object to each
                                // application owning the cube. A view on a cube outside the index,
                                // or a null data source, adds nothing.
                                if (AppCube.DataSource != null && AppCube.DataSource.GetType() != typeof(ViewDataSource))
                                {
                                    foreach (var target in ApplicationsByCube[iApp.Value.Item1.Name].Item2)
                                    {
                                        Diagram.AddFlow((xObject)AppCube.DataSource, target, null, FlowStyles, "SummaryFlow");
                                    }
                                }
                            }
                        }
                    }
                }

                if (pShowExternalMappings)
                {
                    //Create flows based on external mappings
                    foreach (var mapping in model.ExternalMappings)
                    {
                        DiagramNode Source = null;
                        DiagramNode Target = null;
                        string linkHead = string.Empty;
                        // If the mapping's source context is this model, the local application is
                        // sAppID and the other side is the target connection. Otherwise the local
                        // application is tAppID and the other side is the source connection. In
                        // both cases the external node becomes Source and the local application
                        // becomes Target.
                        if (mapping.sContextID == model.ID)
                        {
                            //Source should be here
                            if (mapping.sAppID != null)
                            {
                                Target = Diagram.GetNode(mapping.sAppID.Value);
                                if (Target != null)
                                {
                                    // The external side is drawn as an Application node that
                                    // carries the connection ID and is named after the connection,
                                    // or after the model when the connection name is blank. It
                                    // uses the model style and links to the other context's model.
                                    Source = Diagram.AddNode(
                                                new DiagramNode(new Application { ID = mapping.tConnectionID, Name = string.IsNullOrWhiteSpace(mapping.tConnectionName) ? model.Name : mapping.tConnectionName, ContextID = mapping.tContextID, Context = model})
                                                {//This is an external context, enable the flow to point to the model

                                                    LinkEnabled = true,
                                                    LinkHRef = "\", URL=\"qdlink/" + mapping.tContextID.ToString() + "/tm1.model",
                                                    NodeStyle = new ElementStyle().FromString(Diagram.TM1Styles.Model.ToString())
                                                }
                                            );
                                }
                            }
                        }
                        else
                        {
                            //Target should be here
                            if (mapping.tAppID != null)
                            {
                                Target = Diagram.GetNode(mapping.tAppID.Value);
                                if (Target != null)
                                {
                                    Source = Diagram.AddNode(
                                                            new DiagramNode(new Application { ID = mapping.sConnectionID, Name = string.IsNullOrWhiteSpace(mapping.sConnectionName) ? model.Name : mapping.sConnectionName, ContextID = mapping.sContextID, Context = model })
                                                            {//This is an external context, enable the flow to point to the model
                                                                LinkEnabled = true,
                                                                LinkHRef = "\", URL=\"qdlink/" + mapping.sContextID.ToString() + "/tm1.model",
                                                                NodeStyle = new ElementStyle().FromString(Diagram.TM1Styles.Model.ToString())
                                                            }
                                            );
                                }
                            }
                        }

                        if (Source != null && Target != null)
                        {
                            // If either end is named GhostNode, the mapping-type style gets an
                            // added lhead cluster attribute.
                            ElementStyle elementStyle = (((xTransport)Source.Node).Name == "GhostNode" || ((xTransport)Target.Node).Name == "GhostNode" ) ? Diagram.ExternalMappingTypeStyle(mapping.MappingType).AddStyle("lhead=cluster_" + linkHead) : Diagram.ExternalMappingTypeStyle(mapping.MappingType);
                            // A mapping with no data source on either side gives a direct flow.
                            // Otherwise the source-side data-source node is preferred, then the
                            // target-side one, and the flow passes through it as two edges. If
                            // neither node is in the diagram, it falls back to a direct flow.
                            if (mapping.sDataSourceID == null && mapping.tDataSourceID == null)
                            {
                                Diagram.AddFlow(Source, Target, null, elementStyle, "SummaryFlow");
                            }
                            else
                            {
                                DiagramNode Ds = null;
                                if (mapping.sDataSourceID != null)
                                    Ds = Diagram.GetNode(mapping.sDataSourceID.Value);
                                if (mapping.tDataSourceID != null && Ds == null)
                                    Ds = Diagram.GetNode(mapping.tDataSourceID.Value);
                                if (Ds != null)
                                {
                                    Diagram.AddFlow(Source, Ds, null, elementStyle, "SummaryFlow");
                                    Diagram.AddFlow(Ds, Target, null, elementStyle, "SummaryFlow");
                                }
                                else
                                {
                                    Diagram.AddFlow(Source, Target, null, elementStyle, "SummaryFlow");
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // A bare throw rethrows with the original stack trace, so every failure reaches
                // the caller unchanged.
                throw;
            }
        }
    }
}
