/*
 * When enabled, fills a UILabel's text and a UISprite's name from the manager's score, best score
 * and social state, or from PromoControl, chosen by the data key.
 */
using UnityEngine;

public class LabelData : MonoBehaviour {
	
	public string data;
	public AudioClip sound;
	public Transform particle;
	private ElvoniaTools elvoniaTools;
	private UILabel myLabel;
	private UISprite mySprite;

	void Awake () {
		elvoniaTools = FindObjectOfType(typeof(ElvoniaTools)) as ElvoniaTools;
		myLabel = GetComponent<UILabel>();
		mySprite = GetComponent<UISprite>();
	}

	void OnEnable () {
		// The manager is found in Awake; without it the label is left as it is.
		if (!elvoniaTools) return;
		string theLabel = string.Empty;
		switch (data) {
			case "ScoreLastBest":
				theLabel = "Last: "+elvoniaTools.score+"\nBest: "+elvoniaTools.bestScore;
				break;
			case "PromoDesc":
				theLabel = string.Empty+PromoControl.offer;
				break;
			case "PromoYes":
				theLabel = string.Empty+PromoControl.yesString;
				break;
			case "Social":
				theLabel = elvoniaTools.social;
				// An unknown data key, or a failed or missing login, gives "score" for the Social
				// case or an empty string otherwise.
				if (theLabel=="none" || theLabel==string.Empty) theLabel = "score";
				break;
		}
		if (mySprite) mySprite.spriteName = theLabel;
		if (myLabel) myLabel.text = theLabel;
	}

}
