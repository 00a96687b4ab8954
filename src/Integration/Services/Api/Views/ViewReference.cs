/*
 * Wraps a sequence of View entities under the property View.
 */
using System.Collections.Generic;

namespace Integration.Services.Api.Views
{
    public class ViewReference : OData
    {
        public IEnumerable<View> View { get; set; }
    }
}
