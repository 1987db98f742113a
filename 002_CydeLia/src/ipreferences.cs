using System;
using System.Collections;


namespace CydeLia
{
	/*! \brief Preference management interfaces.
	*	The namespace contains interfaces to manage preferences for softphones.
	*	The interface assumes Xpath is used to access the underlying xml file.  So, the
	*	behavior of the items in the preferences xml files depends on their format.
	*
	*	An example of the IT8602PrefManager:\code
	<!-- comment -->
	<Config>
		<UserPref>
			<value id="6">true"</value>	<!-- 6 / volume_env_enable-->
			<value id="7">TRUE"</value>	<!-- 7 / live_recording-->
			<value id="8">FALSE"</value>	<!-- 8 / agc_enable-->
			<value id="9">TRUE"</value>	<!-- 9 / aec_enable-->
			<value id="16">50"</value>	<!-- 16 / max_volume_env_gain-->
		</UserPref>
		<AudioDev>
			<Primary>Microsoft Sound Mapper - Output</Primary>
			<Headset>Microsoft Sound Mapper - Output</Headset>
			<HeadsetIsActive>0</HeadsetIsActive>
		</AudioDev>
		<Phone>
			<PreferredCodec>
				<Countries value="USA, Other" />
				<ActiveCodec>G711u</ActiveCodec>
				<G729 enable="false" />
			</PreferredCodec>
		</Phone>
	</Config>
	\endcode*/

	/*! @brief This is an interface to manage an xml preference file that stores basic primative types
	*	(int and string), but not enum or struct.  It is assumed that an xpath is used to access 
	*	the xml document. This interface may be extended to derived an even richer interface in the future. 
	*/
	public interface IPrefManager
	{
		/*! @brief Get the open file name.
		*	@return The open file name */
		string File { get; }

		/*! @brief Open the xml preference file.
		* Once opened the file remains open while the tree is valid in this session
		* of the application.  Changes to the tree are saved when called upon with
		* Save().  When tree objects are deleted, the file is also closed.
		*	@param fileName Name of the preference file.*/
		void Open(string fileName);

		/*! @brief Open the preference file determined by subclass. 
		*	@see This uses GetFileName() to retrieve the file name preference to open.*/
		void Open();

		/*! @brief Close the preference xml file. */
		void Close();

		/*! @brief Delete the preference file. */
		void Delete();

		/*! @brief Get the file name containing the preferences.
		If the instance is derived it must define this file name. 
		* @return The name of the preference file.*/
		string GetFileName();

		/*! @brief Save changes to the preference xml file. If a
		* OpenPreferenceFile() hasn't succeeded this does nothing. */
		void Save();

		/*! @brief  Is there a preference file that is open. 
		* @return true if the Xfile is open and valid. */
		bool IsOpen { get; }

		/*! @brief Get the value for the string preference item.
		* If the 1st value isn't found and defaultValue != null,
		* the defaultValue is the retrieved and set value.
		*	@param key Xpath to preference item.
		*	@param defaultValue The default value if no preference is found.
		*	@return The value of the xpath or default value if not found. */
		string GetFirstOption(string key, string defaultValue);

		/*! @brief Get the first Boolean option for the xml Xpath.
		*	@param key The xml Xpath to the desired preference value.
		*	@param defaultValue The default value if no preference is found.
		*	@return Value of the Xpath converted to bool. */
		bool GetOptionBool(string key, string defaultValue);

		/*! @brief Get the first Integer option for the xml Xpath.
		*	@param key The xml Xpath to the desired preference value.
		*	@param defaultValue The default value if no preference is found.
		*	@return Value of the Xpath converted to int. */
		int GetOptionInt(string key, string defaultValue);

		/*! @brief Set the first occurance of the option with the specified value.
		*	@param key The xml Xpath to the desired preference value.
		*	@param val The new value to be preserved.
		*	@param allowCreate true if node is created when not present.*/
		void SetOption(string key, string val, bool allowCreate);

		/*! @brief Set the first Integer option converted to a string for the xml Xpath.
		*	@see SetOption()
		*	@param key The xml Xpath to the desired preference value.
		*	@param _val The new value to be preserved.
		*	@param allowCreate true if node is created when not present.*/
		void SetOptionInt(string key, int _val, bool allowCreate);
	}

	/*! @brief More extensive interface than IPrefManager to prefernce file access. 
	*	More complex access of preferences. */
	public interface IPrefManagerEx : IPrefManager
	{
		/*! @brief Get all of the options from the specified nodes matching key.
		* The returned Hashtable KeyValuePairs are <name, value> where name is the node name 
		* and value is the node value.
		* No nodes present results in the empty Hashtable.  If those values are intented to be
		* modified the implementing class may have to maintain a shadow list
		* to preserve ordering in the XML file therefore creating access inconsistancies.
		* @param key The xml Xpath to the desired preference values.
		* @return Hashtable containing matching <name, value> from the preference nodes. */
		Hashtable GetAllOptions(string key);
	}

}
