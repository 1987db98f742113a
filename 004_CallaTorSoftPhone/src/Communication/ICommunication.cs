/*
 * Declares a callback that takes a command string and returns a bool, plus a connect, disconnect
 * and status contract.
 */
namespace CallaTor.SoftPhone.Communication
{
  public delegate bool CommandCallback(string command);

  /// <summary>
  /// Platform Specific Communication class.
  /// </summary>
  public interface ICommunication
  {
    bool Connect();
    bool Disconnect();
    bool IsConnected { get;}

  }//end public interface ICommunication
}//end namespace CallaTor.SoftPhone.Communication
