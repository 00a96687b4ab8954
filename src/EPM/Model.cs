/*
 * Model is the context that holds objects and relationships; both constructors start it with empty
 * lists, and the second also passes the given Guid to the base.
 */
using System;
using RalroRex;
using RalroRex.Data_Model;
using RalroRex.Data_Model.Collections;

namespace EPM
{
    public class Model : xContext
    {   
        public Model()
        {
            this.Objects = new xList<xObject>();
            this.Relationships = new xListRel<xRelationship>();
        }
        public Model(Guid id)
            : base(id)
        {
            this.Objects = new xList<xObject>();
            this.Relationships = new xListRel<xRelationship>();
        }
    }
}
