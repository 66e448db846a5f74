/*
 * Forwards every physical collision on this object to receiver as an OnCollisionCut message, doing
 * nothing while receiver is unset. Trigger contacts are ignored. receiver is hidden in the
 * inspector, so it is expected to be assigned from code.
 */
using UnityEngine;

public class LeftTentaclerBase : MonoBehaviour {
	/*-----------------------------------------------------------------------------------------
		Public Member Variables
	-----------------------------------------------------------------------------------------*/
	[HideInInspector]
	public GameObject receiver;

	private void OnTriggerEnter(Collider other) {
	}
	
	private void OnCollisionEnter(Collision collision) {
		if(receiver != null) {
			receiver.SendMessage("OnCollisionCut", collision);
		}
	}
}
