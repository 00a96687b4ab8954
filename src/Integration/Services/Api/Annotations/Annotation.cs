using Integration.Services.Api.Applications;
using Integration.Services.Api.Attachements;
using Integration.Services.Api.Members;
using System;
using System.Collections.Generic;

namespace Integration.Services.Api.Annotations
{
    /// <summary>
    /// Cell annotation together with its context and attachments.
    /// </summary>
    public class Annotation : OData
    {
        /// <summary>
        /// The ID specified by the client or auto-generated as a GUID.
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// Specifies the text for the Annotation.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Specifies the user who created the Annotation.
        /// </summary>
        public string Creator { get; set; }

        /// <summary>
        /// Specifies the date when the Annotation is created.
        /// </summary>
        public DateTime Created { get; set; }

        /// <summary>
        /// Specifies the user who last updated the Annotation.
        /// </summary>
        public string LastUpdatedBy { get; set; }

        /// <summary>
        /// Specifies the time when the Annotation was last updated.
        /// </summary>
        public DateTime LastUpdated { get; set; }

        /// <summary>
        /// Specifies the Application Context associated with the Annotation.
        /// </summary>
        public IEnumerable<ApplicationContextFacetValue> ApplicationContext { get; set; }

        /// <summary>
        /// Specifies the Dimension Context (applicable only for deprecated Exception.Reason annotations).
        /// </summary>
        public IEnumerable<Member> DimensionContext { get; set; }

        /// <summary>
        /// Specifies the collection of attachment objects stored as part of the Annotation.
        /// </summary>
        public IEnumerable<Attachment> Attachments { get; set; }
    }
}
