/*
 * Fades the SpriteRenderer colour to a colour received by a ChangeColor message, using repeated
 * timed invokes.
 */
using UnityEngine;

public class ColorChanger : MonoBehaviour {
	
	public float changeSpeed = 1;
	private SpriteRenderer mySprite;
	private float counter;
	private Color startColor = Color.white;
	private Color endColor = Color.white;

	// Use this for initialization
	void Start () {
		mySprite = gameObject.GetComponent<SpriteRenderer>();
	}
	
	// Starts fading towards a new color
	void ChangeColor(Color newColor) {
		CancelInvoke("UpdateColor");
		startColor = mySprite.color;
		endColor = newColor;
		counter = 0;
		// Each tick adds 0.01 to counter, so the fade takes 100 ticks; with changeSpeed 1, each
		// tick is 0.01 s and the fade lasts about one second.
		InvokeRepeating("UpdateColor",0.01f * changeSpeed,0.01f * changeSpeed);
	}
	
	void UpdateColor() {
		counter += 0.01f;
		mySprite.color = Color.Lerp(startColor, endColor, counter);
		if (counter>=1) CancelInvoke("UpdateColor");
	}
}
