/*
 * Declares a context-help lookup over an XML database: open it from the default location or from a
 * given path, find CHelpData entries by string key or numeric ID, then close it. Lookups need an
 * open database, and Close ends further transactions.
 */
namespace CydeLia
{
	/// <summary>
	/// IContextHelper interface.
	/// </summary>
	public interface IContextHelper
	{
		/// <summary>
		/// Used to Open and init a context database.
		/// This method expects the xml database file to be in the same file as the DLL.
		/// </summary>
		void Open();

		/// <summary>
		/// Use this method to Open and init a context database, and pass it the full 
		/// path to the xml file
		/// </summary>
		/// <param name="sFile"></param>
		void Open(string sFile);
		/// <summary>
		/// TheDatabase Connection needs to be closed to disallow future transactions
		/// This is the call to do so.
		/// </summary>
		void Close();

        /// <summary>
        /// Search the database for a context based on a context key. This key is 
        /// set in the XML database, not the header files. 
        /// </summary>
        /// <param name="key">key to what youre looking for</param>
        /// <returns></returns>
        CHelpData FindByKey(string key);

        /// <summary>
        /// Search the database for a context based on a context key. This key is 
        /// is the one in the header files of your application.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        CHelpData FindByID(int id);
		/// <summary>
		/// Reports whether Open has run and Close has not, so callers can check state before
		/// calling FindByKey or FindByID.
		/// </summary>
		bool IsOpen { get; }


	} //public interface IContextHelper
} //namespace CydeLia
