/// <summary>
/// A callback with no arguments, as NDataPackage.LoadData takes.
/// </summary>
public delegate void Callback();
