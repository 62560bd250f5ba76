/// <summary>
/// What DownloadController.CheckLanguageForErrors finds for a language pack: complete, broken
/// (a clip missing), missing, or complete and the chosen narration language.
/// </summary>
public enum LanguageCheckerState
{
	LanguageCompleteState,
	LanguageCompleteErrorState,
	LanguageMissedState,
	LanguageInstalledState
}
