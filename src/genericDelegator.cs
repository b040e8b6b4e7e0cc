/// <summary>
/// The method of a "method" debug line: it takes no arguments and returns the value to show.
/// </summary>
public delegate object genericDelegator();
