using Dapper.Contrib.Extensions;

namespace Hyperion.Contracts
{
	/// <summary>
	/// Planning/SharedServices entry.
	/// </summary>
	public class PlanningConfiguration : BaseConfiguration
	{
		/// <summary>
		/// Gets or sets the planning configuration identifier.
		/// </summary>
		/// <value>
		/// The planning configuration identifier.
		/// </value>
		[Key]
		public int PlanningConfigurationId { get; set; }

		/// <summary>
		/// Gets or sets the export location.
		/// </summary>
		/// <value>
		/// The export location.
		/// </value>
		public string ExportLocation { get; set; }

		/// <summary>
		/// Gets or sets the name of the export.
		/// </summary>
		/// <value>
		/// The name of the export.
		/// </value>
		public string ExportName { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether [update package].
		/// </summary>
		/// <value>
		///   <c>true</c> if [update package]; otherwise, <c>false</c>.
		/// </value>
		public bool UpdatePackage { get; set; }

		/// <summary>
		/// Gets or sets the connection identifier.
		/// This links back to the PAConnections parent item to identify which PAConnection this item is to be generated for.
		/// </summary>
		/// <value>
		/// The connection identifier.
		/// </value>
		public int ConnectionId { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether [create backup].
		/// </summary>
		/// <value>
		///   <c>true</c> if [create backup]; otherwise, <c>false</c>.
		/// </value>
		public bool CreateBackup { get; set; }

		/// <summary>
		/// Gets or sets the essbase server configuration identifier.
		/// </summary>
		/// <value>
		/// The essbase server configuration identifier.
		/// </value>
		public int? EssbaseServerConfigurationId { get; set; }
	}
}
