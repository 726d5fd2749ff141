/*
 * Glides the camera to the boss-fight viewpoint through iTween when MoveToBossFight is called, and
 * clears its moving flag once it comes within one unit of that point.
 */
using UnityEngine;
using System.Collections;

public class BossCamera : MonoBehaviour {
	
	public GameObject cameraMoveTarget;
	public GameObject cameraLookTarget;
	private bool Moving; 
	
	Hashtable cameraMoveArgs = new Hashtable();
	
	// Use this for initialization
	void Start () {
		cameraMoveArgs.Add("position",cameraMoveTarget.transform);
        // The look point is read once here as a Vector3 copy, so a later move of the look target
        // is not followed.
        cameraMoveArgs.Add("looktarget",cameraLookTarget.transform.position);
        cameraMoveArgs.Add("speed",0.5f);
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Moving){
			if(Vector3.Distance (gameObject.transform.position, cameraMoveTarget.transform.position) < 1)
			{
				Moving = false;
			}
		}
	
	}
	
	public void MoveToBossFight()
	{
		Debug.Log ("Camera moving yo!");
		iTween.MoveTo(gameObject,cameraMoveArgs);
	
			Moving = true;
	}
}
