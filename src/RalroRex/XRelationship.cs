/*
 * Links a source and a target xObject, keeping their IDs as data fields in the transport and
 * caching the object references. A getter whose cache is empty loads the object from Context by
 * ID, and the static factories build relationships from data rows or from a type name.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using RalroRex.Data_Model;
using RalroRex.Data_Model.Attributes;
using System.Data;
using RalroRex.Extensions;

namespace RalroRex
{
    /// <summary>
    /// This class represents the base object, it is semi self sufficient with the objects stored with it
    /// </summary>
    public abstract class xRelationship : xTransport
    {


        /// <summary>
        /// Writing these fields directly does not update SourceID or TargetID, and setting an ID
        /// does not clear its cached object.
        /// </summary>
        public xObject _source;
        public xObject _target;

        public xRelationship()
        { }

        public xContext Context { get; set; }

        /// <summary>
        /// Read-Write for Source QDManagedObject
        /// </summary>
        public xObject Source
        {
            get
            {
                // Loading needs Context to be set when nothing is cached.
                if (_source == null)
                    _source = Context.GetObject(SourceID);

                return _source;
            }
            set
            {
                _source = value;
                // The value must be non-null, because its ID is read to keep SourceID in step.
                SourceID = value.ID;
            }
        }
        /// <summary>
        /// Read-Write for Target QDManagedObject
        /// </summary>

        public xObject Target
        {
            get
            {

                if (_target == null)
                    _target = Context.GetObject(TargetID);

                return _target;

            }
            set
            {
                _target = value;
                TargetID = value.ID;
            }
        }


        public Guid SourceID
        {
            get
            {
                // The ID lives in the transport's data under "SourceID", so it survives
                // serialisation while the cached object does not.
                return ValueGuid("SourceID");
            }
            set
            {
                SetData("SourceID", value);
            }
        }

        public Guid TargetID
        {
            get
            {
                return ValueGuid("TargetID");
            }
            set
            {
                SetData("TargetID", value);
            }
        }


        public bool UserDefined
        {
            get
            {
                return ValueBoolean("UserDefined");
            }
            set
            {
                SetData("UserDefined", value);
            }
        }



        public static IList<xRelationship> CreateFromDataTable(xContext context, System.Data.DataTable dt)
        {
            IList<xRelationship> objects = new List<xRelationship>();
            // Creates one relationship per row, in row order; an empty table gives an empty list.
            foreach (DataRow item in dt.Rows)
            {
                objects.Add(CreateFromDataRow(context, item));
            }

            return objects;
        }

        public static new xRelationship CreateFromDataRow(xContext context, DataRow dr)
        {
            // A failed row conversion leaves relationship null, and setting Context then throws.
            xRelationship relationship = CreateClass<xRelationship>(dr);
            relationship.Context = context;
            return relationship;
        }

        /// <summary>
        /// Resolves the type name through TypesFactory and uses the parameterless constructor. An
        /// unknown name, a missing constructor or a type that is not an xRelationship returns null
        /// instead of throwing.
        /// </summary>
        public static xRelationship CreateClass(string type)
        {
            try
            {
                Type tType = TypesFactory.ResolveType(type);

                return (xRelationship)Activator.CreateInstance(tType);
            }
            catch (System.Exception)
            {

                return null;
            }
        }


        /// <summary>
        /// Runs every check and returns false if any fails: no context, both ends missing, either
        /// ID empty, or a blank LogicalName or BaseLogicalName.
        /// </summary>
        public bool IsValid()
        {
            bool IsValid = true;

            // Because of the Context test first, Source and Target are read only when a context
            // exists, and reading them may load the objects from it.
            if (Context == null || (Source == null && Target == null))
                IsValid = false;


            if ( SourceID == Guid.Empty || TargetID == Guid.Empty)
                IsValid = false;

            if (string.IsNullOrWhiteSpace(this.LogicalName))
                IsValid = false;

            if (string.IsNullOrWhiteSpace(this.BaseLogicalName))
                IsValid = false;

            if (Context == null)
                IsValid = false;


            return IsValid;
        }
    }
}
