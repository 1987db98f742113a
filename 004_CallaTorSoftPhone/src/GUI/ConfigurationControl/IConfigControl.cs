/*
 * What the Options dialog sets on every configuration control it builds from the engine's
 * configuration: the parameter's ID, name, value, allowed values, help context, whether it may be
 * changed, its type and its section.
 */
namespace CallaTor.SoftPhone.GUI.ConfigurationControl
{
	public interface IConfigControl
	{
		string ParmID { get; set; }
		string ParmName { get; set; }
		string ParmValue { get; set; }
		/// <summary>The allowed values, such as the choices of a list or the ranges of a number.</summary>
		string[] ParmValues { set; }
		string ParmContextID { get; set; }
		bool ParmModifiable { get; set; }
		string ParmType { get; set; }
		string ParmSection { get; set; }
	}
}
