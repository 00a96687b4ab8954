/*
 * Builds the OWIN pipeline in order: CORS, then the Angular file server, then Web API. The API
 * answers only in JSON because the XML formatter is removed and content negotiation is replaced.
 * It uses attribute routes and checks models through FluentValidation.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Web.Http;
using Hyperion.Owin.Web.Formatters;
using Owin;

namespace Hyperion.Owin.Web.Services
{
    public class OwinStartUp
    {
        public static bool Debug { get; set; }
        public void Configuration(IAppBuilder app)
        {
	        // The policy accepts any origin, header and method, but it does not support
	        // credentials.
	        app.UseCors(new Microsoft.Owin.Cors.CorsOptions
	        {
		        PolicyProvider = new Microsoft.Owin.Cors.CorsPolicyProvider
		        {
			        PolicyResolver = request => System.Threading.Tasks.Task.FromResult(new System.Web.Cors.CorsPolicy
			        {
				        AllowAnyOrigin = true,
				        AllowAnyHeader = true,
				        AllowAnyMethod = true,
				        SupportsCredentials = false
			        })
		        }
	        });
	        // Registered ahead of Web API, so static files are tried first and requests with no
	        // matching file pass on to the API.
	        app.UseAngularServer("./fenletia-admin-console/dist/fenletia-admin-console", "/index.html");

			// configure api.
			var configuration = new HttpConfiguration();
            configuration.Formatters.Remove(configuration.Formatters.XmlFormatter);

			// formatter
			var defaultFormatter = new JsonMediaTypeFormatter();
            configuration.Services.Replace(typeof(IContentNegotiator), new JsonContentNegotiator(defaultFormatter));

			// add attribute routing
			configuration.MapHttpAttributeRoutes();
            FluentValidation.WebApi.FluentValidationModelValidatorProvider.Configure(configuration);

			// use it.
			app.UseWebApi(configuration);
        }
    }
}
