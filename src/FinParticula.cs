using UnityEngine;

/// <summary>
/// Destroys its own object once the particle system stops playing.
/// </summary>
public class FinParticula : MonoBehaviour {

	private ParticleSystem particula;

	// Use this for initialization
	void Start () {
		particula = GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
		if (!particula.isPlaying) {
			Destroy(gameObject) ;
		}
	}
}
