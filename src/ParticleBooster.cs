using UnityEngine;

public class ParticleBooster : MonoBehaviour {
	
	private int emissionRate;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// From 100 it falls by 300 per second, so particles stop about 0.33 s after the last
		// boost.
		emissionRate -= Mathf.RoundToInt(300 * Time.deltaTime);
		if (emissionRate<0) emissionRate = 0;
		particleSystem.emissionRate = emissionRate;
	}

	void BoostParticles () {
		emissionRate = 100;
	}

}
