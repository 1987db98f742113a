/*
 * Lists start and stop phases: Begin, Progress, then Complete or Error, with None first.
 */
namespace CydeLia
{
	/// <summary>
	/// Status types for kernel activation
	/// </summary>
	public enum Status
	{
		None,
		StartBegin,
		StartProgress,
		StartComplete,
		StartError,
		StopBegin,
		StopProgress,
		StopComplete,
		StopError
	}
}
