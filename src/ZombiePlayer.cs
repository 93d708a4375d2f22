/*
 * Reacts to the player's 2D collisions and triggers. Ground contact drives the animator's grounded
 * flag, Damage ends the game through ElvoniaTools, and Score triggers add one point. The animated
 * child model's local pose is stored at Start. GameOver leaves an explosion and moves the model
 * far away, and ElvoniaReset puts it back.
 */
using UnityEngine;

public class ZombiePlayer : MonoBehaviour {
	
	private Animator animator;
	public Transform explodeObject;
	public AudioClip explodeSound;
	public AudioClip scoreSound;
	
	GameObject playerGO;
	
	Transform lastTrigger;

	ElvoniaTools elvoniaTools;
	
	Vector3 startPos;
	Quaternion startRot;
	
	// Use this for initialization
	void Start () {
		elvoniaTools = FindObjectOfType(typeof(ElvoniaTools)) as ElvoniaTools;		
		
		animator = GetComponentInChildren<Animator>();
		if(animator) {
			playerGO = animator.gameObject;
			startPos = playerGO.transform.localPosition;
			startRot = playerGO.transform.localRotation;
		}
	}	
	
	void OnCollisionEnter2D(Collision2D collision) {
		if(collision.transform.tag == "Ground") {
			if(animator) {
				animator.SetBool("grounded",true);
			}
		}
		if(collision.transform.tag == "Damage") {
			elvoniaTools.GameOver();
		}	
	}
	
	/// <summary>
	/// Leaving any collider clears grounded, not only the ground.
	/// </summary>
	void OnCollisionExit2D(Collision2D collision) {
		if(animator) {
			animator.SetBool("grounded",false);
		}
	}
		
	void OnTriggerEnter2D(Collider2D collision) {
		// Every trigger is told it was touched, before the duplicate check below.
		collision.SendMessage("Activated",SendMessageOptions.DontRequireReceiver);
		// Remembering the last scored trigger stops one object from scoring twice in a row; pooled
		// objects keep their transform, so ElvoniaReset clears it.
		if(lastTrigger == collision.transform) {
			return;
		}
		if(collision.transform.tag == "Score") {
			elvoniaTools.AddScore(1,scoreSound);
			lastTrigger = collision.transform;
		}
	}
	
	void ElvoniaReset() {
		lastTrigger = null;
		// Brings the model back from where GameOver moved it.
		if(playerGO) {
			playerGO.transform.localPosition = startPos;
			playerGO.transform.localRotation = startRot;
		}
	}
	
	void GameOver() {
		if(explodeObject) {
			Transform thisObject = Instantiate(explodeObject,playerGO.transform.position,playerGO.transform.rotation) as Transform;
			thisObject.parent = transform;
			// The model is parked far off-screen rather than disabled.
			playerGO.transform.position = new Vector3(-100000,0,0);
			elvoniaTools.PlaySound(explodeSound);
		}
	}	
}
