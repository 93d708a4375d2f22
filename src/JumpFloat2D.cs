/*
 * Runs a ready, boosting and falling state machine for a character that rises while input is held
 * and drifts down slowly if input is pressed again while falling. Collisions and the ReadyToJump
 * and ElvoniaReset messages return it to "ready". The Animator "parachute" bool and the sounds
 * follow the states.
 */
using UnityEngine;

public class JumpFloat2D : MonoBehaviour {

    public Vector2 boostSpeed = new Vector2(0, 10);
    public Vector2 floatSpeed = new Vector2(0, -0.05f);

	/// <summary>
	/// The state names are "ready", "boosting" and "falling"; this field is separate from the
	/// manager's game state.
	/// </summary>
	private string state = "ready";
	private Rigidbody2D myRigidbody;
	private ElvoniaTools elvoniaTools;
	private Animator animator;
	public AudioClip floatSound;
	public AudioClip[] jumpSounds;
	private bool playFloatSound = true;

	void Awake () {
		elvoniaTools = FindObjectOfType(typeof(ElvoniaTools)) as ElvoniaTools;
		myRigidbody = gameObject.GetComponent<Rigidbody2D>();
		animator = GetComponentInChildren<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		if (elvoniaTools.state!="playing") return;
		switch (state) {
			case "ready": 
				if (eInput.rightPadDown || Input.GetMouseButton(0)) {
					state = "boosting";
					if (animator)  animator.SetBool("parachute",false);
					// The integer Random.Range excludes its upper bound, so every index is valid;
					// an empty jumpSounds array would make this line fail.
					elvoniaTools.PlaySound(jumpSounds[Random.Range(0,jumpSounds.Length)]);
					playFloatSound = true;
				}
				break;
			case "boosting": 
				// The upward velocity is set every frame while input is held, and releasing the
				// input starts the fall.
				myRigidbody.velocity = boostSpeed;
				if (!(eInput.rightPadDown || Input.GetMouseButton(0))) {
					state = "falling";
				}
				break;
			case "falling":
				if (eInput.rightPadDown || Input.GetMouseButton(0)) {
					// Holding input while falling keeps the velocity at floatSpeed; the float
					// sound plays once per hold, because playFloatSound is re-armed only when
					// input is released.
					myRigidbody.velocity = floatSpeed;
					if (animator) 	animator.SetBool("parachute",true);
					if (playFloatSound) {
						if (floatSound) elvoniaTools.PlaySound(floatSound);
						playFloatSound = false;
					}
				} else {
					if (animator) animator.SetBool("parachute",false);
					playFloatSound = true;
				}
				break;
		}
	}
	
	void OnCollisionEnter2D (Collision2D collision) {
		// Touching Ground allows a new jump, touching anything tagged Damage leaves the state
		// unchanged, and any other contact forces a fall.
		if (collision.transform.tag=="Ground") state = "ready";
		else if (collision.transform.tag!="Damage") state = "falling";
	}
	
	void ReadyToJump () {
		// A boost in progress is not interrupted.
		if (state=="boosting") return;
		state = "ready";
	}
	
	void ElvoniaReset () {
		state = "ready";
	}
}
