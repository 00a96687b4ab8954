using System.Linq;

using Integration.Services.Api;
using Integration.Services.Api.Configurations;
using Integration.Services.Api.Servers;

namespace Integration.Services.Clients.v1.Configuration
{
	/// <summary>An active configuration query.</summary>
	public class ActiveConfigurationQuery : OQuery<ActiveConfigurationQuery, ConfigurationProperties>
	{
		/// <summary>Initializes a new instance of the ActiveConfigurationQuery class.</summary>
		public ActiveConfigurationQuery()
		{
			// The name is the resource segment the built query targets, so it must match the
			// server's entity name.
			Name = "ActiveConfiguration";
		}	

		/// <summary>Executes this query.</summary>
		/// <param name="client">The client.</param>
		/// <returns>A ServerSettings.</returns>
		public ServerSettings Execute(ServerClient client)
		{
			// Returns only the first result, or null when the server sends back no configuration;
			// any further entries are dropped.
			return client.Get(Build(true)).FirstOrDefault();
		}
	}
}
