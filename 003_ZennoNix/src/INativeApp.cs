/// <summary>
/// The platform application: how it was started and how it quits.
/// </summary>
public interface INativeApp {
	void GetAppStartupUrl(System.Action<string> callback);

	void QuitApplication();
}
