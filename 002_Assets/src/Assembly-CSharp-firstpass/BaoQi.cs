/*
 * Stops both assigned particle systems, rewinds them to time zero and plays them again, so
 * repeated calls restart the effect from its beginning.
 */
using UnityEngine;

public class BaoQi : MonoBehaviour
{
	public ParticleSystem particle1;

	public ParticleSystem particle2;

	public BaoQi()
	{
	}

	public void PlayParticle()
	{
		particle1.Stop();
		particle1.time = 0f;
		particle1.Play();
		particle2.Stop();
		particle2.time = 0f;
		particle2.Play();
	}
}
