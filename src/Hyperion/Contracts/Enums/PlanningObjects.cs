/*
 * Values for BaseConfiguration.PackageType; SharedServices is value 0, so an unset PackageType
 * reads as SharedServices.
 */
namespace Hyperion.Contracts.Enums
{
	public enum PlanningObjects
	{
		SharedServices,
		Planning,
		CalculationManager,
		Essbase,
		FinancialReports
	}
}
