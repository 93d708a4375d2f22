/*
 * Records the local pose on Awake and at once throws the Rigidbody2D with a random force and a
 * fixed spin.
 */
using UnityEngine;

public class Explode : MonoBehaviour {

	private Vector3 initPos;
	private Quaternion initRot;
	private Rigidbody2D myRigidbody;

	void Awake() {
		initPos = transform.localPosition;
		initRot = transform.localRotation;
		myRigidbody = gameObject.GetComponent<Rigidbody2D>();
		ExplodeNow();
	}
	
	void OnEnable () {
	}
	
	void ExplodeNow () {
		transform.localPosition = initPos;
		transform.localRotation = initRot;
		myRigidbody.velocity = new Vector2(0,0);
		// These are integer Random.Range calls, so the force is -10..29 in x and 20..59 in y, with
		// the upper bound excluded.
		myRigidbody.AddForce(new Vector2(Random.Range(-10,30),Random.Range(20,60)));
        myRigidbody.AddTorque(-300);
	}
}
