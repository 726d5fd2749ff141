using UnityEngine;

public class Insomnia : MonoBehaviour 
{
	
	public GameObject unlit;
	public GameObject lit;
	
	// Use this for initialization
	void Start () {
		DeActivate();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Swaps the lit and unlit objects; Start calls DeActivate so the unlit one shows first.
	/// </summary>
	void Activate()
	{
		unlit.active = false;
		lit.active = true;
	}
	
	void DeActivate()
	{
		unlit.active = true;
		lit.active = false;
	}
}
