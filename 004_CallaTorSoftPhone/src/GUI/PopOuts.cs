using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using CallaTor.SoftPhone.Communication;

namespace CallaTor.SoftPhone.GUI
{
  /// <summary>
  /// Determines which PopOut to enable or disable.
  /// </summary>
  [Flags]
  public enum PopOuts
  {
    /// <summary>Dial a number or select from the directory.</summary>
    DialKeys = 1,
    /// <summary>View the status of active calls.</summary>
    CallKeys = 2,
    /// <summary>
    /// Activate any list of soft keys that may be available at any given time.
    /// </summary>
    FeatureKeys = 4
  }
}
