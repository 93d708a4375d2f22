/*
 * On Start, destroys its GameObject when hideGoogle or hideAmazon is set.
 */
using UnityEngine;

public class HidePlatform : MonoBehaviour {
	
	public bool hideApple;
	public bool hideGoogle;
	public bool hideAmazon;
	public bool hideWeb;
	
	void Start () {
		if (hideGoogle || hideAmazon) Destroy(gameObject);
	}
	
}
