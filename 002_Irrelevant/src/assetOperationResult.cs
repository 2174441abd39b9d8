/// <summary>
///     Callback reporting whether an asset operation succeeded.
/// </summary>
public delegate void assetOperationResult(bool a_result);
