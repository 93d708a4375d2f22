using UnityEngine;

public class ActivatedByPlayer : MonoBehaviour {

	public Color changeColor = Color.white;
	public GameObject startObject;
	public GameObject activatedObject;
	public AudioClip scoreSound;
	private Transform lastTrigger;
	private ElvoniaTools elvoniaTools;
	private GameObject gameControl;
	private bool done;
	
	// Use this for initialization
	void Start () {
		ElvoniaReset();
		gameControl = GameObject.Find("GameControl");
		elvoniaTools = FindObjectOfType(typeof(ElvoniaTools)) as ElvoniaTools;
    }
	
	// Called when a player touches this
	void Activated () {
		// Touches outside the "playing" state are ignored, so nothing scores while on the title,
		// paused or after game over.
		if (elvoniaTools.state!="playing") return;
		// The done flag makes each object score at most once per round; ElvoniaReset clears it
		// for the next round.
		if (done) return;
		startObject.SetActive(false);
		activatedObject.SetActive(true);
		// White counts as "no color change", so white itself can never be broadcast as a new
		// color.
		if (changeColor!=Color.white && gameControl) { 
			gameControl.BroadcastMessage("ChangeColor",changeColor,SendMessageOptions.DontRequireReceiver);
		}
		elvoniaTools.AddScore(1,scoreSound);
		done = true;
	}

	/// <summary>
	/// Run by Start and by any ElvoniaReset broadcast between rounds; it restores the untouched
	/// look and re-arms scoring.
	/// </summary>
	void ElvoniaReset () {
		done = false;
		startObject.SetActive(true);
		activatedObject.SetActive(false);
	}
}
