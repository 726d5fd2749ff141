/*
 * Animates the boss model found among this object's children and its two particle effects in
 * answer to the fight's Attack, Awaken and Die messages. Attack runs LaunchBall: the throw plays
 * while cast particles emit, and after 1.5 seconds they shoot downward and grow for half a second
 * before emission stops and the emitter is reset. Awaken runs RiseUp, which holds the rise still
 * for four seconds, then plays it, and eight seconds later bursts the rise particles outward
 * before resetting them.
 */
using UnityEngine;
using System.Collections;

public class SatanVisuals : MonoBehaviour {
	
	private Animation meshAnimation;
	public GameObject riseParticle;
	public GameObject castParticle;
	
	// Use this for initialization
	void Start () {
		meshAnimation = gameObject.GetComponentInChildren<Animation>();		
		meshAnimation["idle"].speed = 0.5f;
		meshAnimation["idle"].layer = 1;
		meshAnimation["idle"].wrapMode = WrapMode.Loop;		

		
		meshAnimation["throw"].speed = 2.6f;
		meshAnimation["throw"].wrapMode = WrapMode.Once;
		meshAnimation["throw"].layer = 2;
		
		meshAnimation["rise"].speed = 0.5f;
		meshAnimation["rise"].wrapMode = WrapMode.ClampForever;
		meshAnimation["rise"].layer = 3;
		
		meshAnimation["die"].speed = 1.5f;
		meshAnimation["die"].wrapMode = WrapMode.ClampForever;
		meshAnimation["die"].layer = 3;
		
		// Stop halts every clip, including any the component plays on its own, before idle starts.
		meshAnimation.Stop();
		meshAnimation.Play("idle");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Attack()
	{
		StartCoroutine("LaunchBall");
	}

	public void Awaken()
	{
		StartCoroutine("RiseUp");
	}	
	
	IEnumerator LaunchBall()
	{	
		meshAnimation.CrossFade("throw", 0.1f);
		castParticle.GetComponent<ParticleEmitter>().emit = true;
		yield return new WaitForSeconds(1.5f);
		castParticle.GetComponent<ParticleEmitter>().localVelocity = new Vector3(0,-15,0);
		castParticle.GetComponent<ParticleEmitter>().minSize = 10f;
		yield return new WaitForSeconds(0.5f);
		castParticle.GetComponent<ParticleEmitter>().minSize = 2f;
		castParticle.GetComponent<ParticleEmitter>().emit = false;
		castParticle.GetComponent<ParticleEmitter>().localVelocity = new Vector3(0,0,0);

	}
	
		
	IEnumerator RiseUp()
	{	
		meshAnimation.CrossFade("rise", 0f);
		riseParticle.GetComponent<ParticleEmitter>().emit = true;
		// Speed zero freezes rise on its first frame for the four-second wait while the rise
		// particles build.
		meshAnimation["rise"].speed = 0f;
		yield return new WaitForSeconds(4f);
		meshAnimation["rise"].speed = 0.5f;
		yield return new WaitForSeconds(8f);
		riseParticle.GetComponent<ParticleEmitter>().rndVelocity = new Vector3(50,0,50);
		riseParticle.GetComponent<ParticleEmitter>().minSize = 100;
		yield return new WaitForSeconds(0.5f);
		riseParticle.GetComponent<ParticleEmitter>().emit = false;
		riseParticle.GetComponent<ParticleEmitter>().rndVelocity = new Vector3(0,0,0);
		riseParticle.GetComponent<ParticleEmitter>().minSize = 5f;
	}
	
	public void Die()
	{	
		// A fade time of zero switches to die at once; its top layer and clamp keep it above idle
		// and throw.
		meshAnimation.CrossFade("die", 0f);
	}
	
}
