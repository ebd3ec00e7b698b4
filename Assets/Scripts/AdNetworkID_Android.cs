public class AdNetworkID_Android {

	// Placeholder package name.
	public const string PACKAGE_NAME = "studio.example.racing";
}
