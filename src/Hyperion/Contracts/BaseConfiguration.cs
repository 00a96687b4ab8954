/*
 * Abstract base for the configuration classes, adding a PackageType that Dapper.Contrib leaves out
 * of inserts and updates.
 */
using Dapper.Contrib.Extensions;
using Hyperion.Contracts.Enums;

namespace Hyperion.Contracts
{
	public abstract class BaseConfiguration
	{
		[Computed]
		public PlanningObjects PackageType { get; set; }
	}
}
