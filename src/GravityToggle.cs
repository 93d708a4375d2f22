/*
 * Lets physics move the Rigidbody2D only while the game is playing or over, and holds it kinematic
 * in every other state.
 */
using UnityEngine;

public class GravityToggle : MonoBehaviour {

	private Rigidbody2D myRigidbody;
	private ElvoniaTools elvoniaTools;

	void Awake () {
		elvoniaTools = FindObjectOfType(typeof(ElvoniaTools)) as ElvoniaTools;
		myRigidbody = gameObject.GetComponent<Rigidbody2D>();
	}
		
	// Update is called once per frame
	void Update () {
		if (elvoniaTools.state=="playing" || elvoniaTools.state=="gameOver") myRigidbody.isKinematic = false;
		else myRigidbody.isKinematic = true;
	}
}
