using UnityEngine;

public class JonneAnimator : MonoBehaviour 
{
	public Animation meshAnim;
	public Light screenLight;
	
	// Use this for initialization
	void Start () {
		// Add the necessary clips to the animation component.
		CentralJonneAnimations animContainer = 
			GameObject.Find("tables").GetComponent<CentralJonneAnimations>();
		// Clips come from the shared container on the "tables" object, so every copy of this
		// script uses the same set; they must be added before the named states below are
		// configured.
		foreach( AnimationClip clip in animContainer.clips )
		{
			meshAnim.animation.AddClip( clip, clip.name );
		}
		// Configure the list of animation clips.
		// The one for idle throbbing
		meshAnim["jonne_idle"].speed = 0.5f;
		meshAnim["jonne_idle"].layer = 1;
		meshAnim["jonne_idle"].wrapMode = WrapMode.Loop;
		// The different eyesight animations
		meshAnim["jonne_es1"].speed = 4f;
		meshAnim["jonne_es1"].layer = 1;
		meshAnim["jonne_es1"].wrapMode = WrapMode.Loop;

		meshAnim["jonne_es2"].speed = 4f;
		meshAnim["jonne_es2"].layer = 1;
		meshAnim["jonne_es2"].wrapMode = WrapMode.Loop;
		
		meshAnim["jonne_es3"].speed = 2.5f;
		meshAnim["jonne_es3"].layer = 1;
		meshAnim["jonne_es3"].wrapMode = WrapMode.Loop;
		
		meshAnim["jonne_es4"].speed = 2f;
		meshAnim["jonne_es4"].layer = 1;
		meshAnim["jonne_es4"].wrapMode = WrapMode.Loop;
		
		// Start playing "idle" animation.
		meshAnim.Play("jonne_idle");
		DeActivate();
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Picks an eyesight clip from 1 to 4; a roll of 4 is split evenly between 1 and 4, so 1 comes
	/// up with odds 3/8, 2 and 3 with 1/4 each, and 4 with 1/8.
	/// </summary>
	void Activate()
	{
		int whichAnim = Random.Range(1,5);
		if( whichAnim == 4 )
		{
			// Should the number be 4, re-adjust to 1 or 4.
			if( Random.Range(0,2) == 0) whichAnim = 1;
			else whichAnim = 4;
		}
		meshAnim.CrossFade("jonne_es" + whichAnim);
		screenLight.enabled = true;
	}
	
	void DeActivate()
	{
		meshAnim.CrossFade("jonne_idle");
		screenLight.enabled = false;
	}	
}
