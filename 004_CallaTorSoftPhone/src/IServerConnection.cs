/*
 * Exposes a connection's state and latest detail text with its context ID, change events for both,
 * and methods to start or stop it.
 */
using System;

using CallaTor.SoftPhone.Communication;

namespace CallaTor.SoftPhone
{
  /// <summary>
  /// Summary description for IServerConnection.
  /// </summary>
  public interface IServerConnection
  {
    ConnectionState Status { get; }
    event System.EventHandler StatusChanged;
    string Details { get; }
    string ContextID { get; }
    event System.EventHandler DetailsChanged;

    void Connect();
    void Disconnect();
  }
}
