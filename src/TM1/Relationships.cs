/*
 * Declares ten relationship types that derive from xRelationship and add nothing but constructors.
 * Each has a parameterless constructor, and all but ViewSubsetRelationship also have one that
 * stores a context in Context. Half of them carry [Serializable] and half do not.
 */
using System;
using RalroRex;

namespace TM1
{
    /// <summary>
    /// This is used when there is a self referencing list.
    /// </summary>
    [Serializable]
    public class SelfReference : xRelationship
    {
        public SelfReference()
        {
        }
        /// <summary>
        /// The context is assigned directly; the parameterless constructor does not set Context in
        /// this class.
        /// </summary>
        public SelfReference(xContext Model)
        {
            Context = Model;
        }
    }

    /// <summary>
    /// This is used to log server messages into the xTransport
    /// </summary>
    [Serializable]
    public class ModelServerLog : xRelationship
    {
        public ModelServerLog()
        {
        }
        public ModelServerLog(xContext Model)
        {
            Context = Model;
        }
    }

    /// <summary>
    /// Relationship between a deployment and its content
    /// </summary>
    [Serializable]
    public class UpdateRelationship : xRelationship
    {
        public UpdateRelationship()
        {
        }

        /// <summary>
        /// Unlike most of the types here, this one takes a Model rather than an xContext, so the
        /// Model must be assignable to Context.
        /// </summary>
        public UpdateRelationship(Model m)
        {
            Context = m;
        }
    }

    public class UserOfSecurityGroup : xRelationship
    {
        public UserOfSecurityGroup()
        {
        }
        /// <summary>
        /// Like UpdateRelationship, it takes a Model, but unlike that type it is not marked
        /// [Serializable].
        /// </summary>
        public UserOfSecurityGroup(Model m)
        {
            Context = m;
        }
    }

    public class ViewColumnElement : xRelationship
    {
        public ViewColumnElement()
        {
        }
        public ViewColumnElement(xContext Model)
        {
            Context = Model;
        }
    }
    public class ViewElementDimension : xRelationship
    {
        public ViewElementDimension()
        {
        }
        public ViewElementDimension(xContext Model)
        {
            Context = Model;
        }
    }
    public class ViewRowElement : xRelationship
    {
        public ViewRowElement()
        {
        }
        public ViewRowElement(xContext Model)
        {
            Context = Model;
        }
    }

    /// <summary>
    /// This is the only type here with no constructor that sets Context, so Context is not set at
    /// construction.
    /// </summary>
    [Serializable]
    public class ViewSubsetRelationship : xRelationship
    {
        public ViewSubsetRelationship()
        {
        }
    }

    public class ViewElementSubset : xRelationship
    {
        public ViewElementSubset()
        {
        }
        public ViewElementSubset(xContext Model)
        {
            Context = Model;
        }
    }

    [Serializable]
    public class ViewTitleElement : xRelationship
    {
        public ViewTitleElement()
        {
        }
        public ViewTitleElement(xContext Model)
        {
            Context = Model;
        }
    }

}
