namespace LogErrEnum
{
	/// <summary>
	/// Summary description for LogErrEnum.
	/// </summary>
	public enum ErrorLogType
	{
	/// <summary>
	///  Error message type
	/// </summary>
		ERR 		= 0, 				
	/// <summary>
	///  Warning message type
	/// </summary>
		WRN			= 1, 					
	/// <summary>
	///  Flow through function up 1 call
	/// </summary>
		UP			= 2, 					
	/// <summary>
	///  Flow through function down 1 call
	/// </summary>
		DWN			= 3, 					
	/// <summary>
	///  Debug message type
	/// </summary>
		DBG			= 4, 					

	/// <summary>
	///  This value should always be the last in the list
	/// </summary>
		NUM_LOG_MESSAGE_TYPES = 5
	}
}
