/*
 * Puts this object's particle renderer on the "Default" sorting layer at order 1 when it starts.
 */
using UnityEngine;

namespace TOT.Effects
{
	public class SetupParticles : MonoBehaviour
	{
		void Start ()
		{
			transform.GetComponent<ParticleSystem> ().GetComponent<Renderer> ().sortingLayerName = "Default";
			transform.GetComponent<ParticleSystem> ().GetComponent<Renderer> ().sortingOrder = 1;
		}

	}
}
