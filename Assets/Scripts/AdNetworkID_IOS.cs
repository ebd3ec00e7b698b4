public class AdNetworkID_IOS {

	// Placeholder store page.
	public const string APP_STORE_URL = "http://studio.example/app/racing/";
}
