/// <summary>
/// A parameterless delegate with no return value, usable as a callback or event type.
/// </summary>
public delegate void LoadEventHandler();
