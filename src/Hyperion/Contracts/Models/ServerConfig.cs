using Dapper.Contrib.Extensions;

namespace Hyperion.Contracts.Models
{
	/// <summary>
	/// One stored server setting as a name and value pair in the ServerConfig table; Value is kept
	/// as a string whatever it represents.
	/// </summary>
	[Table("ServerConfig")]
	public class ServerConfig
	{
		/// <summary>
		/// Gets or sets the identifier.
		/// </summary>
		/// <value>
		/// The identifier.
		/// </value>
		[Key]
		public int Id { get; set; }

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>
		/// The name.
		/// </value>
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets the value.
		/// </summary>
		/// <value>
		/// The value.
		/// </value>
		public string Value { get; set; }
	}
}
