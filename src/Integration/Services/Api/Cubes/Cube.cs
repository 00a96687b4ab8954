using Integration.Services.Api.Annotations;
using Integration.Services.Api.Attribute;
using Integration.Services.Api.Dimensions;
using Integration.Services.Api.Localisations;
using Integration.Services.Api.Views;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Integration.Services.Api.Cubes
{
    /// <summary>
    /// Cube that is serialized with dimension bind links in place of nested dimension objects.
    /// </summary>
    public class Cube : OData
    {
        /// <summary>
        /// The Cube name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The diretive to be used inside every EQUATIONS section. The ability to set the rules is controlled by a setting in tm1s.cfg file. The default value (UseSeparateRulesFile=F) does not allow setting this property through API.
        /// </summary>
        public string Rules { get; set; }

        /// <summary>
        /// The statements that specify the drill-through formation for the view. By default the drill-through returns all source cells that contribute to the calculated cell value.
        /// </summary>
        public string DrillthroughRules { get; set; }

        /// <summary>
        /// The time the schema file associated with this cube was last modified.
        /// </summary>
        public DateTime LastSchemaUpdate { get; set; }

        /// <summary>
        /// The time the data file associated with this cube was last modified.
        /// </summary>
        public DateTime LastDataUpdate { get; set; }

        /// <summary>
        /// A dictionary of attributes that describes this object.
        /// </summary>
        public Dictionary<string, string> Attributes { get; set; }

        /// <summary>
        /// Returns a reference of dimensions for this cube. Best fetched via $expand.
        /// </summary>
        public IEnumerable<Dimension> Dimensions { get; set; }
        /// <summary>
        /// Full dimension objects are never serialized; the bind links below are sent in their
        /// place.
        /// </summary>
        public bool ShouldSerializeDimensions() { return false; }

        /// <summary>
        /// Returns a list of OData links to the associated dimenions ordered by the orginzation in the cube
        /// </summary>
        [JsonProperty(PropertyName = "Dimensions@odata.bind", NullValueHandling = NullValueHandling.Ignore)]
        public IEnumerable<string> DimensionReferences { get { return this.Dimensions == null ? null : this.Dimensions.Select(x => "Dimensions('" + x.Name + "')"); } }

        /// <summary>
        /// Returns a reference of views for this cube. Best fetched via $expand.
        /// </summary>
        public IEnumerable<View> Views { get; set; }

        /// <summary>
        /// properties of the Attributes dimension governing view attributes in this dimension 
        /// </summary>
        public IEnumerable<AttributeDefinition> ViewAttributes { get; set; }

        /// <summary>
        /// Returns a reference of the private views for this hierarchy. Best fetched via $expand.
        /// </summary>
        public IEnumerable<View> PrivateViews { get; set; }

        /// <summary>
        /// Returns a reference of annotations that have an application context for this hierarchy. Best fetched via $expand.
        /// </summary>
        public IEnumerable<Annotation> Annotations { get; set; }

        public IEnumerable<LocalizedAttributes> LocalizedAttributes { get; set; }
    }
}
