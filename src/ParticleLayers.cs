/*
 * On Start, draws this object's particles on the "Foreground" sorting layer with sorting order -1.
 */
using UnityEngine;

public class ParticleLayers : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		particleSystem.renderer.sortingLayerName = "Foreground";
		particleSystem.renderer.sortingOrder = -1;
	}
	
}
