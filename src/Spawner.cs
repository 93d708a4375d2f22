/*
 * Keeps one pooled, initially hidden instance per prefab in spawnObjects. While the ElvoniaTools
 * state is playing, it shows a random hidden one at this object's position each time the scrolled
 * distance since the last spawn runs out. The counter drops by scrollSpeed per second, so spacing
 * is measured in world units rather than time. Shown items are reset and given the current scroll
 * speed by message. An ElvoniaReset message hides all of them and spawns again shortly after.
 */
using UnityEngine;

public class Spawner : MonoBehaviour {
	
	public Transform[] spawnObjects;
	public float distanceBetweenObjects = 4f;
	public int randomHeightOffset = 3;
	public float randomDistanceOffset;
	
	/// <summary>
	/// Start spawns at once and replaces this value, so it only matters if that first spawn finds
	/// nothing free.
	/// </summary>
	private float showNextCounter = 1000f;
	
	private int poolSize;
	
	private GameObject[] poolItems;
	
	private float scrollSpeed;

	private ElvoniaTools elvoniaTools;
	
	// Use this for initialization
	void Start () {
	
		elvoniaTools = FindObjectOfType(typeof(ElvoniaTools)) as ElvoniaTools;
	
		poolSize = spawnObjects.Length;
		
		poolItems = new GameObject[poolSize];
		
		for(int i=0; i<poolItems.Length; i++) {
			// Instances are created far off-screen and parented here, so broadcasts to this object
			// reach them while they are active.
			Transform thisObject = Instantiate(spawnObjects[i],new Vector3(-100000,0,0),Quaternion.identity) as Transform;
			thisObject.parent = transform;
			poolItems[i] = thisObject.gameObject;
			poolItems[i].SetActive(false);
		}
		ShowNextObject();
	}
	
	// Update is called once per frame
	void Update () {
		if(elvoniaTools.state != "playing") {
			return;
		}
		
		// Example: speed 4 and distanceBetweenObjects 4 give one spawn per second; at speed 8 the
		// same spacing takes half a second.
		showNextCounter -= (scrollSpeed* Time.deltaTime);
		if(showNextCounter <= 0) {
			ShowNextObject();	
		}
	}
	
	private void ShowNextObject() {
		// The int overload excludes the upper bound, giving 0 to poolSize - 1.
		int randomIndex = UnityEngine.Random.Range(0,poolSize);
		
		GameObject showIt = null;		
		// Probes from the random index, wrapping to 0, until a hidden item is found; each prefab
		// can therefore be on screen only once at a time.
		for (int i=0; i< poolItems.Length; i++) {
			if(!poolItems[randomIndex].activeSelf) {
				showIt = poolItems[randomIndex];
				break;
			}
			randomIndex++;
			if(randomIndex >= poolSize) {
				randomIndex = 0;
			}
		}
		
		// When every item is active, nothing is shown and the counter stays at or below zero, so
		// the next playing frame tries again.
		if(showIt) {
			// Activating comes first because messages are not delivered to inactive objects.
			showIt.SetActive(true);
			showIt.BroadcastMessage("ElvoniaReset",SendMessageOptions.DontRequireReceiver);
			// randomHeightOffset is an int, so this picks a whole-number offset from -3 to 2 with
			// the default of 3.
			showIt.transform.position = transform.position + new Vector3(0,Random.Range(-randomHeightOffset,randomHeightOffset),0);
			showIt.BroadcastMessage("SetScrollSpeed",scrollSpeed,SendMessageOptions.DontRequireReceiver);
			// The float Range adds 0 up to randomDistanceOffset; with the default of 0, the
			// spacing is exactly distanceBetweenObjects.
			showNextCounter = distanceBetweenObjects + Random.Range(0,randomDistanceOffset);
		}		
	}
	
	private void SetScrollSpeed(float howMuch) {
		scrollSpeed = howMuch;
	}
	
	private void ElvoniaReset() {	
		for(int i=0; i<poolItems.Length; i++) {
			poolItems[i].SetActive(false);
		}
		// Spawning again after 0.1 seconds puts an item on screen without waiting for the distance
		// counter.
		Invoke("ShowNextObject",0.1f);
	}
}
