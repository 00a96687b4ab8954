/*
 * A choice between skipping and including; Skip is value 0, so it is the default.
 */
namespace Hyperion.Contracts.Enums
{
	public enum GenerationOptions
	{
		Skip,
		Include
	}
}
