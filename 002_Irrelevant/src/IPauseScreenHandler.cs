/// <summary>
/// What the pause screen asks of the level it pauses.
/// </summary>
public interface IPauseScreenHandler
{
	void OnLoadGame();
	void OnQuitGame();
	void OnRestartCheckpoint();
	void OnRestartLevel();
	void OnResumeGame();
}
