using UnityEngine;

public class ScreenPlayer : MonoBehaviour {
	public Texture2D[] frames;
	public float frameTime;

	int frame = 0;
	float timer = 0;
	bool playing = true;

	// Update is called once per frame
	void Update () {
		if(playing && frames.Length > 0){
			timer += Time.deltaTime;
			// Loops back to the first frame after the last one.
			if(timer >= frameTime){
				timer = 0;
				frame = (frame + 1) % frames.Length;
				renderer.material.mainTexture = frames[frame];
			}
		}
	}

	/// <summary>
	/// Halts the screen on the frame it is showing.
	/// </summary>
	public void Stop(){
		playing = false;
	}
}
