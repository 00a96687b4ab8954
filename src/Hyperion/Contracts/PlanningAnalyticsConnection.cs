using Dapper.Contrib.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Hyperion.Contracts
{
	/// <summary>
	/// Stored connection, mapped to PlanningAnalyticsConnections because the table name differs
	/// from the class name. ConnectionType and AuthenticationType are plain ints in the table, so
	/// the enum below is not applied to them when storing or reading.
	/// </summary>
	[Table("PlanningAnalyticsConnections")]
	public class PlanningAnalyticsConnection : BaseConfiguration
	{
		/// <summary>
		/// Gets or sets the planning analytics connection identifier.
		/// </summary>
		/// <value>
		/// The planning analytics connection identifier.
		/// </value>
		[Key]
		public int PlanningAnalyticsConnectionId { get; set; }

		/// <summary>
		/// Gets or sets the connection identifier.
		/// </summary>
		/// <value>
		/// The connection identifier.
		/// </value>
		public int ConnectionId { get; set; }

		/// <summary>
		/// Gets or sets the name of the user.
		/// </summary>
		/// <value>
		/// The name of the user.
		/// </value>
		public string UserName { get; set; }

		/// <summary>
		/// Gets or sets the password.
		/// </summary>
		/// <value>
		/// The password.
		/// </value>
		public string Password { get; set; }

		/// <summary>
		/// Gets or sets the connection string.
		/// </summary>
		/// <value>
		/// The connection string.
		/// </value>
		public string ConnectionString { get; set; }

		/// <summary>
		/// Gets or sets the configuration directory.
		/// </summary>
		/// <value>
		/// The configuration directory.
		/// </value>
		public string ConfigurationDirectory { get; set; }

		/// <summary>
		/// Gets or sets the cam namespace.
		/// </summary>
		/// <value>
		/// The cam namespace.
		/// </value>
		public string CamNamespace { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether [ignore certificate errors].
		/// </summary>
		/// <value>
		///   <c>true</c> if [ignore certificate errors]; otherwise, <c>false</c>.
		/// </value>
		public bool IgnoreCertificateErrors { get; set; }
		
		/// <summary>
		/// Gets or sets the type of the connection.
		/// </summary>
		/// <value>
		/// The type of the connection.
		/// </value>
		public int ConnectionType { get; set; }

		/// <summary>
		/// Gets or sets the type of the authentication.
		/// </summary>
		/// <value>
		/// The type of the authentication.
		/// </value>
		public int AuthenticationType { get; set; }

		/// <summary>
		/// Gets or sets the message log delta URL.
		/// </summary>
		/// <value>
		/// The message log delta URL.
		/// </value>
		public string MessageLogDeltaUrl { get; set; }
	}

	/// <summary>
	/// Serialised by name through StringEnumConverter, so renaming a member changes the JSON it
	/// reads and writes.
	/// </summary>
	[JsonConverter(typeof(StringEnumConverter))]
	public enum PlanningAnalyticsConnectionType
	{
		/// <summary>
		/// Implicitly 0.
		/// </summary>
		File,
		/// <summary>
		/// Set explicitly to 3, so 1 and 2 are not defined members; a stored ConnectionType must
		/// hold 0 or 3 to match this enum.
		/// </summary>
		PlanningAnalytics = 3
	}
}
