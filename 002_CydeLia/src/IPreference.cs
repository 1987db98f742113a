/*
 * Declares the preference store that the other settings interfaces receive through SetPrefManager.
 * Callers open a default or named file, read typed options with a caller-supplied default, write
 * options, and then save, close or delete the file. Open comes before reads and writes, and Save
 * keeps the changes. IPrefManagerEx adds GetAllOptions, which returns the attribute key/value
 * pairs of one node, or of all nodes, as a Hashtable.
 */
using System.Collections;

namespace CydeLia
{
	/// <summary>
	/// Summary description for IPreference.
	/// </summary>
	public interface IPrefManager
	{


        bool IsOpen { get; }
        string File { get; }
        void Open();
        void Open(string filename);
        void Close();
        void Delete();
        string GetFileName();
        void Save();

        string GetFirstOption(string name, string defaultValue);
        /// <summary>
        /// The default is passed as a string even for bool and int reads, so it is written in the
        /// same text form as a stored option.
        /// </summary>
        bool GetOptionBool(string name, string defaultValue);
        int GetOptionInt(string name, string defaultValue);

        void SetOption(string name, string _value, bool allowCreate);
        void SetOptionInt(string name, int _value, bool allowCreate);

	} //public interface IPreferenceManager

    /// <summary>
    /// Extension to interface for functions that weren't in the original IPrefManager
    /// </summary>
    public interface IPrefManagerEx : IPrefManager
    {
        /// <summary>
        /// This all-in-one method will return a hashtable of non-element key/value pairs from the xml prefs file.  This is in case
        /// I didnt create any specific methods to call to return what you needed.  For example, pass in an empty string to get all
        /// attributes of all nodes in the file.  I know this is horribly slow, but its good for a debug control (which is probably
        /// the only place this method will be used).  
        /// </summary>
        /// <param name="nodeName">Which node do you want the attributes of?  If empty string, you get all nodes</param>
        /// <returns>hashtable with all of the key/value pairs specified</returns>
        Hashtable GetAllOptions(string nodeName);

    }
}
