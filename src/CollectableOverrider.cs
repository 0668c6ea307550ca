/*
 * Gives the linked collectable a random colour from indices 0 to 2, then on the next frame
 * activates it with this transform as the target.
 */
using UnityEngine;
using System.Collections;

public class CollectableOverrider : MonoBehaviour {

	public Collectable controlled;

	public IEnumerator Start()
	{

		controlled.SetColour((Colour)Random.Range(0,3));
		yield return null;
		controlled.Activate(transform);
	}

}
