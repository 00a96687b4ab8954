/*
 * Declares the relationship types that link model objects; each is a subclass of xRelationship
 * with no logic beyond construction. Every type offers a parameterless constructor and one that
 * takes a model and assigns it to Context. The overloads that take Model cast it to xContext, so
 * they expect a Model that is an xContext, while the others take an xContext directly. Many
 * constructors also set a fixed Name, which often differs from the class name, and a few types
 * carry a stored value through SetData. Queries elsewhere match links by their runtime type, so a
 * link's class, not its Name, decides how it is found.
 */
using System;
using RalroRex;

namespace TM1
{
    /// <summary>
    /// Both constructors set Name to "ApplicationAttribute"; the model overload assigns Context
    /// first.
    /// </summary>
    [Serializable()]
    public class ApplicationAttribute : xRelationship
    {
        public ApplicationAttribute()
            : base() { Name = "ApplicationAttribute"; }

        public ApplicationAttribute(Model m)
            : base() { Context = (xContext)m; Name = "ApplicationAttribute"; }
    }
    [Serializable()]
    public class ApplicationChore : xRelationship
    {
        public ApplicationChore()
            : base() { Name = "ApplicationChore"; }

        public ApplicationChore(Model m)
            : base() { Context = (xContext)m; Name = "ApplicationChore"; }
    }
    /// <summary>
    /// Unlike most neighbouring Application types, neither constructor sets Name, so it keeps
    /// whatever the base class gives.
    /// </summary>
    [Serializable()]
    public class ApplicationDimension : xRelationship
    {
        public ApplicationDimension()
            : base()
        { }

        public ApplicationDimension(Model m)
            : base()
        { Context = (xContext)m; }
    }

    /// <summary>
    /// Its Name is "Cube", not the class name, so code matching on the type must still use
    /// ApplicationCube itself.
    /// </summary>
    [Serializable()]
    public class ApplicationCube : xRelationship
    {
        public ApplicationCube()
            : base()
        { Name = "Cube"; }

        public ApplicationCube(Model m)
            : base()
        { Context = (xContext)m; Name = "Cube"; }
    }
    [Serializable()]
    public class ApplicationElement : xRelationship
    {
        public ApplicationElement()
            : base()
        { Name = "ApplicationElement"; }

        public ApplicationElement(Model m)
            : base()
        { Context = (xContext)m; Name = "ApplicationElement"; }
    }
    /// <summary>
    /// Sets no Name. It is a separate type from ApplicationGroupItemRel below, whose Name is
    /// "ApplicationGroup".
    /// </summary>
    [Serializable()]
    public class ApplicationGroupRel : xRelationship
    {
        public ApplicationGroupRel()
            : base()
        { }

        public ApplicationGroupRel(Model m)
            : base()
        { Context = (xContext)m; }
    }
    [Serializable()]
    public class ApplicationGroupItemRel : xRelationship
    {
        public ApplicationGroupItemRel()
            : base()
        { Name = "ApplicationGroup"; }

        public ApplicationGroupItemRel(Model m)
            : base()
        { Context = (xContext)m; Name = "ApplicationGroup"; }
    }
    [Serializable()]
    public class ApplicationProcess : xRelationship
    {
        public ApplicationProcess()
            : base()
        { Name = "ApplicationProcess"; }

        public ApplicationProcess(Model m)
            : base()
        { Context = (xContext)m; Name = "ApplicationProcess"; }
    }
        [Serializable()]
    public class ApplicationSubset : xRelationship
    {
        public ApplicationSubset()
            : base()
        { Name = "ApplicationSubset"; }

        public ApplicationSubset(Model m)
            : base()
        { Context = (xContext)m; Name = "ApplicationSubset"; }
    }
    [Serializable()]
    public class ApplicationView : xRelationship
    {
        public ApplicationView()
            : base() { Name = "ApplicationView"; }

        public ApplicationView(Model m)
            : base() { Context = (xContext)m; Name = "ApplicationView"; }
    }

        /// <summary>
        /// A generic link with no Name and no persistence attribute, only Serializable.
        /// </summary>
        [Serializable()]
    public class Association : xRelationship
    {
        public Association()
            : base()
        { }

        public Association(Model m)
            : base()
        { Context = (xContext)m; }
    }
    /// <summary>
    /// Carries both Serializable and the persisted-class attribute, and takes an xContext directly,
    /// so no cast is involved.
    /// </summary>
    [CoreClassObject(PersistObject = true)]
    [Serializable()]
    public class ChoreProcessesProcess : xRelationship
    {
        public ChoreProcessesProcess()
            : base() { }
        public ChoreProcessesProcess(xContext Model)
            : base() { Context = Model; }

    }
    /// <summary>
    /// ChoreProcessRel is marked comparable while ProcessChore below is not; neither sets a Name.
    /// </summary>
    [CoreClassObject(PersistObject = true, IsComparable = true)]
    public class ChoreProcessRel : xRelationship
    {
        public ChoreProcessRel()
            : base() { }
        public ChoreProcessRel(xContext Model)
            : base() { Context = Model; }

    }

    [CoreClassObject(PersistObject = true, IsComparable = false)]
    public class ProcessChore : xRelationship
    {
        public ProcessChore()
            : base() { }
        public ProcessChore(xContext Model)
            : base() { Context = Model; }
    }

    /// <summary>
    /// Named "QDRule". It is a separate type from CubeRule and CubeTM1Rule, each of which has its
    /// own Name.
    /// </summary>
    [Serializable()]
    public class CubeQDRule : xRelationship
    {
        public CubeQDRule()
            : base() { Name = "QDRule"; }
        public CubeQDRule(xContext Model)
            : base() { Context = Model; Name = "QDRule"; }
    }
    /// <summary>
    /// The only cube relationship here with a value of its own: SortOrder, kept as a string under
    /// the key "SortOrder".
    /// </summary>
    [CoreClassObject(IsComparable = true, PersistObject = true)]
    public class CubeDimension : xRelationship
    {
        public CubeDimension()
            : base() { Name = "Dimension"; }
        public CubeDimension(xContext Model)
            : base() { Context = Model; Name = "Dimension"; }

        public string SortOrder
        {
            get { return ValueString(); }
            set { SetData("SortOrder", value); }
        }
    }

    /// <summary>
    /// Has no class attributes, unlike most cube relationships here; its Name is "FeederCube".
    /// </summary>
    public class CubeTargetFeederCube : xRelationship
    {
        public CubeTargetFeederCube()
            : base() { Name = "FeederCube"; }
        public CubeTargetFeederCube(xContext Model)
            : base() { Context = Model; Name = "FeederCube"; }
    }

    /// <summary>
    /// Named "View", and both serializable and persisted, like CubeSourceCube.
    /// </summary>
    [Serializable()]
    [CoreClassObject(IsComparable = true, PersistObject = true)]
    public class CubeView : xRelationship
    {
        public CubeView()
            : base() { Name = "View"; }
        public CubeView(xContext Model)
            : base() { Context = Model; Name = "View"; }
    }

    [CoreClassObject(PersistObject = true, IsComparable = true )]
    public class CubeRule : xRelationship
    {
        public CubeRule()
            : base() { Name = "Rule"; }
        public CubeRule(xContext Model)
            : base() { Context = Model; Name = "Rule"; }
    }

    /// <summary>
    /// CubeSourceCube and CubeTargetCube are separate types named "SourceCube" and "TargetCube", so
    /// a query matching one by type does not see the other.
    /// </summary>
    [Serializable()]
    [CoreClassObject(IsComparable = true, PersistObject = true)]
    public class CubeSourceCube : xRelationship
    {
        public CubeSourceCube()
            : base() { Name = "SourceCube"; }
        public CubeSourceCube(xContext Model)
            : base() { Context = Model; Name = "SourceCube"; }
    }

    /// <summary>
    /// Named "TargetProcess"; ParameterObject.Parent includes this type in its fallback search for
    /// a Process.
    /// </summary>
    [CoreClassObject(IsComparable = true, PersistObject = true)]
    public class CubeTargetProcess : xRelationship
    {
        public CubeTargetProcess()
            : base() { Name = "TargetProcess"; }
        public CubeTargetProcess(xContext Model)
            : base() { Context = Model; Name = "TargetProcess"; }
    }

    /// <summary>
    /// Named "SourceProcess". ParameterObject.TargetProcesses queries the context by this type
    /// together with Process and ParameterObject, and returns the Process side of each match.
    /// </summary>
    [CoreClassObject(IsComparable = true, PersistObject = true)]
    public class CubeSourceProcess : xRelationship
    {
        public CubeSourceProcess()
            : base() { Name = "SourceProcess"; }
        public CubeSourceProcess(xContext Model)
            : base() { Context = Model; Name = "SourceProcess"; }
    }

    [CoreClassObject(IsComparable = true, PersistObject = true)]
    public class CubeTargetCube : xRelationship
    {
        public CubeTargetCube()
            : base() { Name = "TargetCube"; }
        public CubeTargetCube(xContext Model)
            : base() { Context = Model; Name = "TargetCube"; }
    }

    /// <summary>
    /// Named "Feeder", a different string from CubeTargetFeederCube's "FeederCube".
    /// </summary>
    [Serializable()]
    public class CubeTM1Feeder : xRelationship
    {
        public CubeTM1Feeder()
            : base() { Name = "Feeder"; }
        public CubeTM1Feeder(xContext Model)
            : base() { Context = Model; Name = "Feeder"; }
    }
    /// <summary>
    /// Persisted but, unlike CubeRule, not marked comparable; its Name is "TM1Rule".
    /// </summary>
    [CoreClassObject(PersistObject = true )]
    public class CubeTM1Rule : xRelationship
    {
        public CubeTM1Rule()
            : base() { Name = "TM1Rule"; }
        public CubeTM1Rule(xContext Model)
            : base() { Context = Model; Name = "TM1Rule"; }
    }
 
    [Serializable()]
    public class ObjectDiagram : xRelationship
    {
        public ObjectDiagram()
            : base() { }
        public ObjectDiagram(xContext Model)
            : base() { Context = Model; }
    }
        /// <summary>
        /// Sets no Name and carries no attributes; only the model overload assigns Context.
        /// </summary>
        public class DatasourceLocationParent : xRelationship
    {
        public DatasourceLocationParent()
            : base()
        { }

        public DatasourceLocationParent(Model m)
            : base()
        { Context = (xContext)m; }
    
    }

    [CoreClassObject(IsComparable = true, PersistObject = true)]
    public class ProcessExecutedFrom : xRelationship
    {
        public ProcessExecutedFrom()
            : base()
        { }

        public ProcessExecutedFrom(Model m)
            : base()
        { Context = (xContext)m; }
    }
    /// <summary>
    /// Has no attributes and no Name. Use the Model overload to have Context set, since the
    /// parameterless constructor leaves Context unassigned here.
    /// </summary>
    public class ProcessTextFileOutput : xRelationship
    {
        public ProcessTextFileOutput()
            : base()
        { }

        public ProcessTextFileOutput(Model m)
            : base()
        { Context = (xContext)m; }
    }

    public class LinkRule : xRelationship
    {
        public LinkRule()
            : base()
        { }

        public LinkRule(Model m)
            : base()
        { Context = (xContext)m; }
    }

    [Serializable()]
    public class RuleTM1Region : xRelationship
    {
        public RuleTM1Region()
            : base()
        { }

        public RuleTM1Region(Model m)
            : base()
        { Context = (xContext)m; }
    }
    /// <summary>
    /// Takes an xContext directly and sets no Name, like the other Dimension relationships that
    /// follow.
    /// </summary>
    [CoreClassObject(PersistObject = true, IsComparable = true)]
    public class DimensionAttribute : xRelationship
    {
        public DimensionAttribute() : base()
        { }

        public DimensionAttribute(xContext Model) : base()
        { Context = Model; }
    }

    [Serializable()]
    public class DimensionCube : xRelationship
    {
        public DimensionCube() : base()
        { }

        public DimensionCube(xContext Model) : base()
        { Context = Model; }
    }

    [CoreClassObject(PersistObject = true, IsComparable = true)]
    public class DimensionElement : xRelationship
    {
        public DimensionElement() : base()
        { }

        public DimensionElement(xContext Model) : base()
        { Context = Model; }
    }

    /// <summary>
    /// ParameterObject.Parent looks for this type, with the parameter as source and a Process as
    /// target, to find the owning process.
    /// </summary>
    [CoreClassObject(PersistObject = true, IsComparable = true)]
    public class DimensionProcess : xRelationship
    {
        public DimensionProcess()
            : base()
        { }

        public DimensionProcess(xContext Model)
            : base()
        { Context = Model; }
    }

    /// <summary>
    /// Links a Dimension as source to a Subset as target. Subset.ProcessFile creates it from the
    /// dimension side, and Subset.Parent, Search and the deployment path all depend on it.
    /// </summary>
    [CoreClassObject(PersistObject = true, IsComparable = true)]
    public class DimensionSubset : xRelationship
    {
        public DimensionSubset()
            : base()
        { }

        public DimensionSubset(xContext Model)
            : base()
        { Context = Model; }
    }

    /// <summary>
    /// Serializable only, without the persisted-class attribute that ProcessExecute and
    /// ProcessParameterRelationship carry; sets no Name.
    /// </summary>
    [Serializable()]
    public class ProcessDataSourceLocationRelationship : xRelationship
    {
        public ProcessDataSourceLocationRelationship()
            : base()
        { }

        public ProcessDataSourceLocationRelationship(Model m)
            : base()
        { Context = (xContext)m; }
    }

    [Serializable()]
    public class ProcessDataSourceRelationship : xRelationship
    {
        public ProcessDataSourceRelationship()
            : base()
        { }

        public ProcessDataSourceRelationship(Model m)
            : base()
        { Context = (xContext)m; }
    }
    [CoreClassObject(IsComparable = true, PersistObject = true)]
    public class ProcessExecute : xRelationship
    {
        public ProcessExecute()
            : base()
        { }

        public ProcessExecute(Model m)
            : base()
        { Context = (xContext)m; }
    }
    [CoreClassObject(IsComparable = true, PersistObject = true)]
    public class ProcessParameterRelationship : xRelationship
    {
        public ProcessParameterRelationship()
            : base()
        { }

        public ProcessParameterRelationship(Model m)
            : base()
        { Context = (xContext)m; }
    }

    /// <summary>
    /// Marked not comparable and sets no persistence flag, unlike ProcessParameterRelationship
    /// above.
    /// </summary>
    [CoreClassObject(IsComparable = false)]
    public class ProcessVariableRelationship : xRelationship
    {
        public ProcessVariableRelationship()
            : base()
        { }

        public ProcessVariableRelationship(Model m)
            : base()
        { Context = (xContext)m; }
    }

    /// <summary>
    /// The general link type. Subset.AddElement uses it to attach elements, and Subset.Elements
    /// reads back only links of exactly this type that have an Element target.
    /// </summary>
    [CoreClassObject(PersistObject = true, IsComparable = true)]
    public class Relationship : xRelationship
    {
        public Relationship()
            : base() { }
        public Relationship(xContext Model)
            : base() { Context = Model; }
    }

    [Serializable()]
    public class RuleLookup : xRelationship
    {
        public RuleLookup()
            : base()
        { }

        public RuleLookup(Model m)
            : base()
        { Context = (xContext)m; }
    }
 
    /// <summary>
    /// Carries a PermissionLevel string under the key "PermissionLevel" on the link itself, so the
    /// level belongs to one specific pairing rather than to either object.
    /// </summary>
    public class CoreObjectSecurity : xRelationship
    {
        public CoreObjectSecurity()
            : base()
        { }

        public CoreObjectSecurity(Model m)
            : base()
        { Context = (xContext)m; }

        public string PermissionLevel
        {
            get { return ValueString(); }
            set { SetData("PermissionLevel", value); }
        }
    }
}
