using Dapper.Contrib.Extensions;
using System.Collections.Generic;

namespace Hyperion.Contracts
{
	/// <summary>
	/// Stored login for an Essbase server. PasswordIsToken, UserNameAs and SessionId are Computed,
	/// so they live only in memory and are not persisted.
	/// </summary>
	public class EssbaseServerConfiguration : BaseConfiguration
	{
		/// <summary>
		/// Gets or sets the essbase server configuration identifier.
		/// </summary>
		/// <value>
		/// The essbase server configuration identifier.
		/// </value>
		[Key]
		public int EssbaseServerConfigurationId { get; set; }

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
		/// Gets or sets the name of the instance.
		/// </summary>
		/// <value>
		/// The name of the instance.
		/// </value>
		public string InstanceName { get; set; }

		/// <summary>
		/// Gets or sets the j API URL.
		/// </summary>
		/// <value>
		/// The j API URL.
		/// </value>
		public string JApiUrl { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether [password is token].
		/// </summary>
		/// <value>
		///   <c>true</c> if [password is token]; otherwise, <c>false</c>.
		/// </value>
		[Computed]
		public bool PasswordIsToken { get; set; } = false;

		/// <summary>
		/// Gets or sets the name of the user as.
		/// </summary>
		/// <value>
		/// The name of the user as.
		/// </value>
		[Computed]
		public string UserNameAs { get; set; }

		/// <summary>
		/// Gets or sets the session identifier.
		/// </summary>
		/// <value>
		/// The session identifier.
		/// </value>
		[Computed]
		public string SessionId { get; set; }

		/// <summary>
		/// Write(false) keeps the child list out of inserts and updates; the linked
		/// PlanningConfiguration rows must be saved on their own.
		/// </summary>
		[Write(false)]
		public List<PlanningConfiguration> Package { get; set; }

		/// <summary>
		/// Gets or sets the connection identifier.
		/// </summary>
		/// <value>
		/// The connection identifier.
		/// </value>
		public int ConnectionId { get; set; }
	}
}
