/*
 * Destroys its own object once the attached particle system has stopped.
 */
using UnityEngine;

public class LevelBucketParticle : MonoBehaviour {

	public ParticleSystem particleSystem_;
	
	void Update () {
		if (particleSystem_.isStopped) {
			Destroy(this.gameObject);
		}
	}
}
