/// <summary>
/// Called when the player answers Yes on the confirmation page.
/// </summary>
public delegate void OnConfirmationHandler();
