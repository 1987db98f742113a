/*
 * Declares the event delegate types the communication layer uses, each taking a sender and a
 * specific event-args type. It also declares ConfigElement, which holds one configuration
 * parameter as strings plus two flags.
 */
namespace CallaTor.SoftPhone.Communication
{
  #region DELEGATES
  // BadGetStatusEventHandler - This is a delegate for the Communications BadGetStatus event.
  public delegate void AudioDeviceEventHandler(object sender, AudioDeviceEventArgs e);
  public delegate void BadDbgInfoEventHandler(object sender, BadDbgInfoEventArgs e);
  public delegate void BadGetStatusEventHandler(object sender, BadGetStatusEventArgs e);

  // BadSetConfigEventHandler - This is a delegate for the Communications BadSetConfig event.
  public delegate void BadSetConfigEventHandler(object sender, BadSetConfigEventArgs e);
  // ConfigEventHandler - This is a delegate for the Communications SetConfig event.
  public delegate void ConfigEventHandler(object sender, ConfigEventArgs e);
  /// <summary>
  /// Debug-info and status events reuse ConfigEventArgs, so their handlers share one argument type
  /// with config events.
  /// </summary>
  public delegate void DbgInfoEventHandler(object sender, ConfigEventArgs e);

  public delegate void DisplayEventHandler(
    object sender,
    DisplayEventArgs e);
  public delegate void EndpointEventHandler(
    object sender,
    EndpointEventArgs e);

  // IsConfiguredEventHandler - This is a delegate for the Communications IsConfigured event.
  public delegate void IsConfiguredEventHandler(object sender, IsConfiguredEventArgs e);

  public delegate void LampEventHandler(
    object sender,
    LampEventArgs e);
  public delegate void MediaEventHandler(
    object sender,
    MediaEventArgs e);
  // ProgressEventHandler - This is a delegate for the Commnunications ProgressEvent event.
  public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);


  // StatusEventHandler - This is an event handler for Communication.SetStatus.
  public delegate void StatusEventHandler(object sender, ConfigEventArgs e);
  #endregion // DELEGATES

  #region STRUCTURES
  /// <summary>
  /// A struct of public fields, copied on assignment and when read from a property or a List
  /// indexer, so a changed field must be written back. In a default instance the strings are null
  /// and the flags false.
  /// </summary>
  public struct ConfigElement
  {
    public string parm_id;
    public string parm_name;
    public string parm_value;
    public string parm_values;
    public string type;
    public string context_id;
    public string section;
    public bool modifiable;
    public bool status_info;
  }
  #endregion // STRUCTURES
}
