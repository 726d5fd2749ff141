using UnityEngine;

public class Bannerer : MonoBehaviour {

	private float datX;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		
		// Offset wraps back to zero after one full texture width, so the banner scrolls left to
		// right at one texture width per second.
		datX += Time.deltaTime;
		if (datX > 1) datX = 0;
		gameObject.renderer.material.mainTextureOffset = new Vector2(datX, 0);
	}
}
