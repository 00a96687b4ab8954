using System.Collections.Generic;

namespace Hyperion.Contracts
{
	/// <summary>
	/// Settings for one generation run. Nothing here sets the lists, so EssbaseServers and
	/// PlanningApplications stay null until assigned and callers should check before iterating.
	/// Only one PlanningAnalyticsConnection is held per run.
	/// </summary>
	public class GenerationManagerConfiguration
	{
		/// <summary>
		/// Gets or sets the essbase servers.
		/// </summary>
		/// <value>
		/// The essbase servers.
		/// </value>
		public List<EssbaseServerConfiguration> EssbaseServers { get; set; }

		/// <summary>
		/// Gets or sets the planning applications.
		/// </summary>
		/// <value>
		/// The planning applications.
		/// </value>
		public List<PlanningConfiguration> PlanningApplications { get; set; }

		/// <summary>
		/// Gets or sets the planning analytics connections.
		/// </summary>
		/// <value>
		/// The planning analytics connections.
		/// </value>
		public PlanningAnalyticsConnection PlanningAnalyticsConnection { get; set; }

		/// <summary>
		/// Gets or sets the utility location.
		/// </summary>
		/// <value>
		/// The utility location.
		/// </value>
		public string UtilityLocation { get; set; }

		/// <summary>
		/// Gets or sets the username.
		/// </summary>
		/// <value>
		/// The username.
		/// </value>
		public string Username { get; set; }

		/// <summary>
		/// Gets or sets the password.
		/// </summary>
		/// <value>
		/// The password.
		/// </value>
		public string Password { get; set; }
	}
}
