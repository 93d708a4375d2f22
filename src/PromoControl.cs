using UnityEngine;

/// <summary>
/// Loads a game's offer from Resources/GAMENAME/promo.txt: its text, the yes button's text and
/// the address that PromoGet opens, one a line. A game without that file has no offer.
/// </summary>
public class PromoControl : MonoBehaviour {

	public static string status = "none";
	public static string offer = string.Empty;
	public static string yesString = string.Empty;
	public static string offerURL = string.Empty;

	void StartPromo (string gameName) {
		status = "none";
		TextAsset promo = Resources.Load(gameName+"/promo") as TextAsset;
		if (promo==null) return;
		string[] lines = promo.text.Split('\n');
		offer = lines[0].Trim();
		yesString = lines[1].Trim();
		offerURL = lines[2].Trim();
		status = "loaded";
	}

	/// <summary>
	/// Once shown, the offer no longer takes the Start menu's place.
	/// </summary>
	public static void PromoDone () {
		status = "shown";
	}
}
