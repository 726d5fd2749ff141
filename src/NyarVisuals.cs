/*
 * Sets up the boss model's animation layers and plays clips in answer to the fight's messages:
 * Attack plays the cast and emits particles for half a second, Awaken plays the rise, and Die
 * plays the collapse. Rise and die share the top layer and clamp on their last frame, so the boss
 * stays risen or dead above idle and attack.
 */
using UnityEngine;
using System.Collections;

public class NyarVisuals : MonoBehaviour {
	
	public Animation meshAnim;
	public GameObject castParticle;
	
	
	// Use this for initialization
	void Start () {
		meshAnim["nyar_idle"].speed = 0.5f;
		meshAnim["nyar_idle"].wrapMode = WrapMode.Loop;
		meshAnim["nyar_idle"].layer = 1;
		
		meshAnim["nyar_attack"].speed = 1f;
		meshAnim["nyar_attack"].wrapMode = WrapMode.Once;
		meshAnim["nyar_attack"].layer = 2;
		
		meshAnim["rise"].speed = 0.5f;
		meshAnim["rise"].wrapMode = WrapMode.ClampForever;
		meshAnim["rise"].layer = 3;
		
		meshAnim["die"].speed = 0.7f;
		meshAnim["die"].wrapMode = WrapMode.ClampForever;
		meshAnim["die"].layer = 3;
		
		meshAnim.Play("nyar_idle");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	IEnumerator Attack()
	{	
		meshAnim.CrossFade("nyar_attack", 0.3f);
		yield return new WaitForSeconds(0.2f);
		castParticle.particleEmitter.emit = true;
		yield return new WaitForSeconds(0.5f);
		castParticle.particleEmitter.emit = false;
	}
	
	void Awaken()
	{	
		meshAnim.CrossFade("rise", 0.3f);
	}
	
	void Die()
	{	
		meshAnim.CrossFade("die", 0.3f);
	}

}
