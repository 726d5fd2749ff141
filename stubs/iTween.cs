// Stand-in for the iTween plug-in: only MoveTo(GameObject, Hashtable) with "position" (a Transform or a Vector3)
// and "speed" in units per second; it moves the object there over frames. "looktarget" is taken and not modelled.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	object position;
	float speed;

	public static void MoveTo(GameObject target, Hashtable args) {
		iTween move = target.AddComponent<iTween>();
		move.position = args["position"];
		move.speed = (float)args["speed"];
	}

	void Update () {
		Vector3 kohde = position is Transform ? ((Transform)position).position : (Vector3)position;
		transform.position = Vector3.MoveTowards(transform.position, kohde, speed * Time.deltaTime);
		if (transform.position == kohde) Destroy(this);
	}
}
