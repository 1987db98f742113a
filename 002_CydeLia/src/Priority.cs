/*
 * Values rise from None (0) to Highest (5), so numeric comparison follows priority order.
 */
namespace CydeLia
{
	/// <summary>
	/// Kernel priority levels plus NONE which means there is no kernel
	/// </summary>
	public enum Priority
	{
		None,
		Lowest,
		Low,
		Normal,
		Higher,
		Highest
	}
}
