/// <summary>
/// Callback method
/// </summary>
public delegate void Callback();
