/// <summary>
/// Flags shared between the AR scene's scripts: whether a snapshot is shown and whether a book
/// page is tracked by the camera.
/// </summary>
public class Singletone
{
	private static Singletone instance;

	public static Singletone Instance {
		get {
			if (instance == null) {
				instance = new Singletone ();
			}
			return instance;
		}
	}

	public bool flagEnableScreenshot;
	public bool flagModelTracked;
}
