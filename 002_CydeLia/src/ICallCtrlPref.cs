/*
 * Declares get and set of call-control settings as CallCtrlValues for a primary set, a secondary
 * set and a single current set, plus a preference manager and a default check.
 */
namespace CydeLia
{
	/// <summary>
	/// ICallCtrlPref interface.
	/// </summary>
	public interface ICallCtrlPref
	{
		CallCtrlValues GetPrimaryValues();
		CallCtrlValues GetSecondaryValues();
		void SetPrimaryValues(CallCtrlValues values);
		void SetSecondaryValues(CallCtrlValues values);
        CallCtrlValues GetValues();
        void SetValues(CallCtrlValues values2Set);
        void SetPrefManager(IPrefManager ip);
        bool IsDefault();
	}
}
