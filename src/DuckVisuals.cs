using UnityEngine;

public class DuckVisuals : MonoBehaviour {
	
	public DuckVisuals()
	{
		
	}
	
	// Use this for initialization
	void Start () 
	{
		animation["duck_idle"].speed = 1f;
		animation["duck_idle"].wrapMode = WrapMode.Loop;
		animation["duck_idle"].layer = 0;
		
		// Attack sits on a higher layer than idle, so it overrides idle while playing; it stops
		// and rewinds at its end, so idle shows again and the next attack plays from the start.
		animation["duck_attack"].speed = 1.5f;
		animation["duck_attack"].wrapMode = WrapMode.Once;
		animation["duck_attack"].layer = 1;
		
		animation.Play("duck_idle");
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	void Attack()
	{	
		animation.CrossFade("duck_attack", 0.2f);
	}
}
