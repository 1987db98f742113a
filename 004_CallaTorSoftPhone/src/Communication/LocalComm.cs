/*
 * Subclasses supply Connect and Disconnect and set the protected fields that the read-only
 * properties report.
 */
namespace CallaTor.SoftPhone.Communication
{
	public abstract class LocalComm : ICommunication
	{	
		protected bool connected = false;
		protected CommandCallback commandDelegate = null;
		
		public abstract bool Connect();
		public abstract bool Disconnect();

		public bool IsConnected
		{
			get {return connected;}
		}

		public CommandCallback Command
		{
			get {return commandDelegate;}
		}
	}
}
