/// <summary>
/// Another parameterless, void delegate type for callbacks or events that carry no data.
/// </summary>
public delegate void ShopChangeEventHandler();
