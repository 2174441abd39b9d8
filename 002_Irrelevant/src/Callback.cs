/// <summary>
/// Messenger listener without arguments.
/// </summary>
public delegate void Callback();

/// <summary>
/// Messenger listener with one argument.
/// </summary>
public delegate void Callback<T>(T arg1);

/// <summary>
/// Messenger listener with two arguments.
/// </summary>
public delegate void Callback<T, U>(T arg1, U arg2);
