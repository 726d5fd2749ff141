/*
 * Draws a logo centred on screen every GUI pass, then loads the level named in levelToLoad after
 * three seconds.
 */
using UnityEngine;
using System.Collections;

public class GameLoader : MonoBehaviour {
	public Texture2D meatgrinderlogo;
		
	public string levelToLoad;
	
	void OnGUI(){
		GUI.DrawTexture(new Rect(Screen.width/2 - meatgrinderlogo.width/2, Screen.height/2 - meatgrinderlogo.height/2, meatgrinderlogo.width, meatgrinderlogo.height), meatgrinderlogo);
	}
	
	void Start () {
		// The coroutine is started by its name string, so renaming DelayLoad means changing this
		// string too.
		StartCoroutine("DelayLoad");
	}
	
	IEnumerator DelayLoad(){
		yield return new WaitForSeconds(3);
		Application.LoadLevel(levelToLoad);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
