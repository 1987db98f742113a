/*
 * Declares access to logging settings as LogPrefValues, plus the log path and a preference
 * manager.
 */
namespace CydeLia
{
	/// <summary>
	/// ILogPref interface.
	/// </summary>
	public interface ILogPref
	{
        string GetLogPath();
        LogPrefValues GetValues();
        void SetValues(LogPrefValues values2Set);
        void SetPrefManager(IPrefManager ip);
	}
}
