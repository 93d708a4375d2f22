/*
 * Moves the object sideways at a speed set by a SetScrollSpeed message. Once it strays
 * wrapDistance from where it started, it is either shifted back by wrapDistance or hidden. Start
 * fixes the allowed x range, and Update moves the object only when the ElvoniaTools state allows
 * and no start delay is active. An ElvoniaStart message can hold movement for startDelayInSeconds.
 * A short coroutine pauses any child particle emission whenever the object crosses a bound.
 */
using UnityEngine;
using System.Collections;

public class Scroll2D : MonoBehaviour
{
	public bool wrap = true;
	public float wrapDistance = 40;
	public float scrollMultiplier = 1.0f;
	public bool onlyDuringGame = true;
	public bool keepMovingAtGameEnd;
	public float startDelayInSeconds;

	public bool hideWhenDone = true;

	private Vector2 xRange;

	private ElvoniaTools elvoniaTools;
	
	private ParticleSystem myParticle;
	
	/// <summary>
	/// Stays zero, so nothing moves, until SetScrollSpeed is received.
	/// </summary>
	private Vector3 scrollVector = new Vector2(0,0);
	
	private bool delayed;
	
	void Awake ()
	{	
		elvoniaTools = FindObjectOfType(typeof(ElvoniaTools)) as ElvoniaTools;
		myParticle = GetComponentInChildren<ParticleSystem>();
	}	

	void Start () {
		// Example: starting at x = 10 with wrapDistance 40 gives the range -30 to 50.
		xRange = new Vector2(transform.position.x - wrapDistance,transform.position.x + wrapDistance);
	}
	
	void OnEnabled () {
		xRange = new Vector2(transform.position.x - wrapDistance,transform.position.x + wrapDistance);
	}
	
	void Update () {
		if(elvoniaTools.state == "title" && onlyDuringGame) {
			return;
		}
		if(delayed) {
			return;
		}	
		
		// With speed 4 and multiplier 1, the object moves 4 units per second to the left, since
		// SetScrollSpeed negates the speed.
		transform.position += scrollVector * scrollMultiplier * Time.deltaTime;
		if(scrollVector.x < 0) {
			// Only the bound in the direction of travel is checked. Crossing -30 in the example
			// moves x back by 40, to about 10.
			if(transform.position.x < xRange[0]) {
				if(wrap) {
					transform.position = new Vector3(transform.position.x+wrapDistance,transform.position.y,transform.position.z);
				} else if (hideWhenDone) {
					gameObject.SetActive(false);
				}
				
				if(myParticle != null) {
					StartCoroutine("AdjustParticles");
				}
			}
		} else if (scrollVector.x > 0) {
			if(transform.position.x > xRange[1]) {
				if(wrap) {
					transform.position = new Vector3(transform.position.x-wrapDistance,transform.position.y,transform.position.z);
				} else if (hideWhenDone) {
					gameObject.SetActive(false);
				}
				
				if(myParticle != null) {
					StartCoroutine("AdjustParticles");
				}
			}
		}
	}
	
	/// <summary>
	/// Waits on realtimeSinceStartup, so the half-second pause does not stretch or stop with
	/// Time.timeScale.
	/// </summary>
	IEnumerator AdjustParticles() {	
		myParticle.enableEmission = false;
		float done = Time.realtimeSinceStartup + 0.5f;
		while(Time.realtimeSinceStartup < done) {
			yield return null;
		}
		myParticle.enableEmission = true;
	} 
	
	private void SetScrollSpeed(float howMuch) {
		// With keepMovingAtGameEnd set, speed messages received while the state is gameOver are
		// ignored, so the last speed is kept.
		if(keepMovingAtGameEnd && elvoniaTools.state == "gameOver") {
			return;
		}
		// A positive speed becomes leftward motion on x.
		scrollVector = new Vector2(-howMuch,0);
	}
	
	private void ElvoniaStart() {
		if(startDelayInSeconds > 0) {
			// Cancelling first lets a repeated start restart the full delay, instead of ending
			// early from an older Invoke.
			CancelInvoke("RemoveDelay");
			delayed = true;
			Invoke("RemoveDelay",startDelayInSeconds);
		}
	}
	
	private void RemoveDelay() {
		delayed = false;
	}
}
