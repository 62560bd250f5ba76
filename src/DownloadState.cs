/// <summary>
/// How a DownloadController load ended, reported through loadingFinishedStateDelegate.
/// </summary>
public enum DownloadState
{
	LoadingHostError,
	LoadingFilePathError,
	LoadingSuccess
}
