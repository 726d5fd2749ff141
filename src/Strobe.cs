/*
 * Spins the object and, while activated, toggles all the lights' game objects on and off every
 * blinkInterval seconds; DeActivate, also run from Start, stops the blinking and switches every
 * light off.
 */
using UnityEngine;

public class Strobe : MonoBehaviour {
	
	private float blinkCounter;
	private bool lightOn;
	public Light[] lights;
	public float blinkInterval = 0.3f;
	private bool blinkOn = true;
	
	
	
	// Use this for initialization
	void Start () 
	{
		animation["spin"].wrapMode = WrapMode.Loop;
		animation["spin"].speed = 4f;
		animation.Play("spin");
		
		DeActivate();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(lightOn)
		{
			blinkCounter += Time.deltaTime;
			
			if(blinkCounter >= blinkInterval)
			{
				// The counter is set to zero rather than reduced by the interval, so time beyond
				// the interval is dropped.
				blinkCounter = 0;
				
				if(blinkOn)
				{
					blinkOn = false;
					foreach(Light light in lights)
					{
						light.gameObject.active = false;
					}
				}
				
				else
				{
					blinkOn = true;
					foreach(Light light in lights)
					{
						light.gameObject.active = true;
					}
				}
				
			}
		}
	}
	
	void Activate()
	{
		lightOn = true;
	}
	
	void DeActivate()
	{
		lightOn = false;
		foreach(Light light in lights)
		{
			light.gameObject.active = false;
		}
	}
}
