/*
 * Destroys its GameObject in the first frame in which every child particle system has stopped;
 * with no particle systems, that happens on the first Update.
 */
using UnityEngine;

public class ParticleAutoDestruction : MonoBehaviour
{

	private ParticleSystem[] particleSystems;

	// Use this for initialization
	void Start()
	{
		particleSystems = GetComponentsInChildren<ParticleSystem>();
	}

	// Update is called once per frame
	void Update()
	{
		bool allStopped = true;

		foreach (ParticleSystem ps in particleSystems)
		{
			if (!ps.isStopped)
			{
				allStopped = false;
			}
		}

		if (allStopped)
		{
			Destroy(gameObject);
		}
	}
}
