/*
 * Remembers the start pose on Awake and restores it on ElvoniaReset, adding a random vertical
 * offset.
 */
using UnityEngine;

public class ResetObject : MonoBehaviour {

	private Vector3 startPos;
	private Quaternion startRot;
	public int randomOffset;
	
	// Use this for initialization
	void Awake () {
		startPos = transform.position;
		startRot = transform.rotation;
	}
	
	void ElvoniaReset () {
		// The offset uses integer Random.Range, so a randomOffset of 2 gives -2, -1, 0 or 1, and a
		// randomOffset of 0 gives no offset.
		transform.position = startPos + new Vector3(0,Random.Range(-randomOffset,randomOffset),0);
		transform.rotation = startRot;
	}
	
}
