/*
 * Forwards the player's entry into this trigger to a RemoteTriggered target, passing the player's
 * transform.
 */
using UnityEngine;

public class Detector : MonoBehaviour {

	[SerializeField]
	private RemoteTriggered master;

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.tag == "Player")
		{
			master.Activate(other.transform);
		}
	}

}
