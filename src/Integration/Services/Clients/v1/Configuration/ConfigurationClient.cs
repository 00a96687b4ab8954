using Integration.Services.Api;
using Integration.Services.Api.Configurations;

namespace Integration.Services.Clients.v1.Configuration
{
	/// <summary>A configuration client.</summary>
	public class ConfigurationClient : Client<Api.Configurations.Configuration>
	{
		/// <summary>Initializes a new instance of the ConfigurationClient class.</summary>
		/// <param name="details">The authentication details.</param>
		public ConfigurationClient(AuthenticationDetails details) : base(details) { }
	}
}
