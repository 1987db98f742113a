/*
 * Defines the phone state a UI can observe: which call keys ring or recall as bit flags, lamp and
 * mode booleans, and the connection state. It raises a change event for each property plus one for
 * any change on the call keys.
 */
using System;

namespace CallaTor.SoftPhone {
  /// <summary>
  /// Each key is one bit, so values combine: call1 | ic is 17, and (flags &amp; call2) != 0 tests a
  /// single key.
  /// </summary>
  [Flags]
  public enum CallKeyFlags {
    call1 = 1,
    call2 = 2,
    call3 = 4,
    call4 = 8,
    ic = 16,
  }

  public enum ConnectionState {
    readyForConfigQuery,
    waitingForConfigOK,
    waitingForOSOnly,
    waitingForConnectComplete,
    waitingForRetryTimer,
    waitingForUser,
    connected,
    disconnectingByUser,
    disconnectingByCore,
    disconnectingByOS
  }

  public interface IPhoneStatus
  {
    bool CallActive { get; }
    CallKeyFlags RingingCalls { get; }
    CallKeyFlags RecallingCalls { get; }
    int EnabledCallKeyCount { get; }
    bool SPLampOn { get; }
    bool InTextEntryMode { get; }
    bool InDNDMode { get; }
    bool MessagesWaiting { get; }
    ConnectionState ConnectionStatus { get; }

    event EventHandler CallActiveChanged;
    event EventHandler RingingCallsChanged;
    event EventHandler RecallingCallsChanged;
    event EventHandler EnabledCallKeyCountChanged;
    event EventHandler SPLampOnChanged;
    event EventHandler InTextEntryModeChanged;
    event EventHandler InDNDModeChanged;
    event EventHandler MessagesWaitingChanged;
    event EventHandler ConnectionStatusChanged;

    System.Windows.Forms.ToolTip Tip { get; }

    /// <summary>
    /// This event is triggered whenever there's a status change in the 4 keys.
    /// </summary>
    event EventHandler CallStatusChanged;
  }
}
