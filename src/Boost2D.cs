/*
 * Pushes a Rigidbody2D upward while input is held, but only in the "playing" state, and fades this
 * object's AudioSource volume in and out with the boost.
 */
using UnityEngine;

public class Boost2D : MonoBehaviour {

    public Vector2 boostForce = new Vector2(0, 6);
	private float volume;

	private Rigidbody2D myRigidbody;
	private ElvoniaTools elvoniaTools;

	void Awake () {
		elvoniaTools = FindObjectOfType(typeof(ElvoniaTools)) as ElvoniaTools;
		myRigidbody = gameObject.GetComponent<Rigidbody2D>();
	}
	
	// Update is called once per frame
	void Update () {
		if (elvoniaTools.state!="playing") {
			volume = 0;
		}
		else if (eInput.rightPadDown || Input.GetMouseButton(0)) {
			myRigidbody.velocity = boostForce;
			// The volume rises by 10 per second and falls by 20 per second, clamped to 0..1, so it
			// reaches full volume in 0.1 s of holding and falls silent 0.05 s after release.
			volume = Mathf.Clamp(volume + 10 * Time.deltaTime,0,1);
			gameObject.BroadcastMessage("BoostParticles",SendMessageOptions.DontRequireReceiver);
		} else {
			volume = Mathf.Clamp(volume - 20 * Time.deltaTime,0,1);
		}
		audio.volume = volume;
	}
}
