using UnityEngine;

/// <summary>
/// Values the scenes share.
/// </summary>
public static class GlobalVariance {
	public static SystemLanguage gvPlatformLanguage;
	public static bool gvSetLanguage;
	/// <summary>
	/// Index into gvSceneNames of the planet scene the player is in or warps to.
	/// </summary>
	public static int gvActivePlanet;
	/// <summary>
	/// The planet scenes in travel order.
	/// </summary>
	public static string[] gvSceneNames = {
		"03_Sun", "04_Mercury", "05_Venus", "06_Earth", "07_Moon", "08_Mars", "09_Ceres",
		"10_Jupiter", "11_Saturn", "12_Uranus", "13_Neptune", "14_Pluto", "15_Eris"
	};
}
