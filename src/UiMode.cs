/// <summary>
/// The three screens that CUiManager.SetUI builds.
/// </summary>
public enum UiMode {
	UM_TITLE,
	UM_GAME,
	UM_RESULT
}
