/*
 * Base for objects that a Detector activates, receiving the player's transform as the target.
 */
using UnityEngine;

public abstract class RemoteTriggered : MonoBehaviour
{
	public abstract void Activate(Transform playerTarget);
}
