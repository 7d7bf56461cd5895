/// <summary>
/// A parameterless callback for screen hooks and transitions.
/// </summary>
public delegate void Callback();
