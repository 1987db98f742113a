/*
 * Declares storing a password and answering a byte challenge with MD5-based response bytes.
 */
namespace CydeLia
{
	/// <summary>
	/// IPassword interface.
	/// </summary>
	public interface IPassword
	{
        void Set(string passwd);
        byte[] GetMD5Chal(byte[] challenge);
        void SetPrefManager(IPrefManager ipm);
	}
}
