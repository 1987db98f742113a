namespace CydeLia
{
	/*! \brief Status contextual help interfaces.
	*  The namespace contains interfaces to a context help file.
	*  The interface serves the purpose being able to access the Help with specific
	*  control names and specific help ID numbers.  The helpfile uses a particular key so
	*  not to have to rely on the ID number matching as strictly.  This is a more
	*  loose contract.
	*/

	// NOTE: The following are declared to have an underlying integer type of "int".

	/*! @brief Definitions of status modes that can exist for a control. */
	public enum Status
	{
		Disable = -10, Error = -5, Warning = -2,
		Normal = 0, Active = 1, FirstPress = 2,
		None = 999
	} 

	/*! @brief Definitions of the priority of a status indicator. */
	public enum Priority
	{
		Low = -1, Med = 0, High = 1,
		None = 999
	}

	/*! This is a future interface to a help file that supports control specific help based upon
	*	the control and it's status.
	*/
	public interface IContextHelper
	{
		/*! @ brief Open the context help file.
		*/
		void Open();

		/*! @ brief Open the context help file specifiying the file to open.
		*	@param fileName The name of the context help file.
		*/
		void Open(string fileName);

		/*! @brief Close the context help file.
		*/
		void Close();

		/*! @brief Search for a control and status-spefific help using the control's key.
		*	@param key The key of the control to seek.
		*	@return The control's status-specific help
		*/
		CHelpData FindByKey(string key);

		/*! @brief Search for a control and status-spefific help using the control's helpID.
		*	@param id ID of the control to retrieve.
		*	@return The control's status-specific help.
		*/
		CHelpData FindByID(int id);

		/*! @brief Check if the help file is open.
		*
		*	@return true if its already open.
		*/
		bool IsOpen { get; }
	}
}
