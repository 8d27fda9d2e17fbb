/// <summary>
/// The game's Android package name, which the rate button opens in the store.
/// </summary>
public class AdNetworkID_Android {

	public static string PACKAGE_NAME = "YOUR_ANDROID_PACKAGE_NAME";
}
