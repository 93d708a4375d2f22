/*
 * Each physics step pushes the 2D body with force 10 along its local z angle; at 90 degrees that
 * is (0, 10).
 */
using UnityEngine;

public class Thrust : MonoBehaviour {
	// Use this for initialization
	void Start () {	
	}
	
	void FixedUpdate () {
		float angle = (transform.localEulerAngles.z + Random.Range(-0,0)) * Mathf.Deg2Rad;
		rigidbody2D.AddForce(new Vector2(Mathf.Cos(angle),Mathf.Sin(angle)) * 10);
	}
}
