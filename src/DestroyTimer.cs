/*
 * Destroys its GameObject after a set number of seconds, or at once on an ElvoniaReset message.
 */
using UnityEngine;

public class DestroyTimer : MonoBehaviour {
	
	public int removeAfterSeconds = 5;

	// Use this for initialization
	void Start () {
		Destroy(gameObject,removeAfterSeconds);
	}
	
	void ElvoniaReset () {
		Destroy(gameObject);
	}
	
}
