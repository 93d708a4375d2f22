/*
 * On each press during play, sets the Rigidbody2D velocity to jumpForce, plays jumpSound and
 * triggers BoostParticles messages.
 */
using UnityEngine;

public class Jump2D : MonoBehaviour {

    public Vector2 jumpForce;

    private Rigidbody2D myRigidbody;
	private ElvoniaTools elvoniaTools;
	
	public AudioClip jumpSound;

	void Awake () {
		elvoniaTools = FindObjectOfType(typeof(ElvoniaTools)) as ElvoniaTools;
		myRigidbody = gameObject.GetComponent<Rigidbody2D>();
	}
	
	// Update is called once per frame
	void Update () {
		if (elvoniaTools.state!="playing") return;
		if (eInput.rightPadDown || Input.GetMouseButtonDown(0)) {
			// The velocity is replaced rather than added to, so every jump gives the same velocity
			// whatever the body's motion was.
			myRigidbody.velocity = jumpForce;
			elvoniaTools.PlaySound(jumpSound);
			gameObject.BroadcastMessage("BoostParticles",SendMessageOptions.DontRequireReceiver);
		}
	}
}
