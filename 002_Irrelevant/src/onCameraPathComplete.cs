/// <summary>
///     Callback raised when a camera path has been completed.
/// </summary>
public delegate void onCameraPathComplete();
