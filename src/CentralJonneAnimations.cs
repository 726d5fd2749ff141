using UnityEngine;

public class CentralJonneAnimations : MonoBehaviour 
{
	public AnimationClip[] clips;
	
	// Use this for initialization
	void Start () {
		
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
