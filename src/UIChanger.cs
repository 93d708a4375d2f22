/*
 * Records the attached UILabel's text on Awake and restores it each time the object is enabled,
 * while an UpdateLabel message can replace it in between.
 */
using UnityEngine;

public class UIChanger : MonoBehaviour {	
	public AudioClip sound;
	public Transform particle;

	string origLabel = string.Empty;
	UILabel myLabel;

	void Awake ()
	{
		myLabel = GetComponent<UILabel>();
		if(myLabel) {
			origLabel = myLabel.text;
		}
	}

	void UpdateLabel(string newText) {
		if(myLabel) {
			myLabel.text = newText;
		}
	}
		
	void OnEnable () {
		if(myLabel) {
			myLabel.text = origLabel;
		}
	}
	
	public void ShowExtras () {
	}
}
