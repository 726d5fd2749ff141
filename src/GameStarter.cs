/*
 * Plays a timed countdown before a round, then starts the background music and sets allDone.
 * ReadyToStart reports allDone, and the endless handler polls it each frame to switch its game on.
 * DoGameOver stops the screen and music, plays the game-over sound and passes the round's results
 * to the ScoreKeeper. RestartGame resets the timer and stage so the countdown runs again.
 */
using UnityEngine;

public class GameStarter : MonoBehaviour {
	public AudioClip roundStartSnd;
	
	public AudioClip firstRound;
	public AudioClip secondRound;
	public AudioClip thirdRound;
	public AudioClip gameOverSound;
	
	AudioClip bgToPlay;
	
	public AudioSource bgMusic;

	public string levelName;

	bool allDone = false;
	bool startOnBoss = false;
	float timer=0;
	int introStage=0;
	
	public Texture2D tres;
	public Texture2D dos;
	public Texture2D unos;
	public Texture2D goGraphic;
	Texture2D showable;
	
	public GameObject bigScreen;

	public GameObject gameHandler;
	
	/// <summary>
	/// When the stored skipToBoss flag is 1, the countdown ends with a boss skip instead of music,
	/// and SkipToBoss is sent to this object and its children.
	/// </summary>
	void OnLevelWasLoaded(){
		if(PlayerPrefs.GetInt("skipToBoss") == 1){
			startOnBoss = true;
			BroadcastMessage("SkipToBoss", null, SendMessageOptions.RequireReceiver);
		}
	}
	void OnGUI(){
		if(!allDone){
			if(showable != null){
				GUI.DrawTexture(new Rect(Screen.width/2-showable.width/2, Screen.height/3-showable.height/2, showable.width, showable.height), showable);
			}
		}
	}

	public void DoGameOver(int rscore, float rtime, int rmaxCombo, int rgamemode){
		(bigScreen.GetComponent("ScreenPlayer") as ScreenPlayer).Stop();//ScreenPlayer skripti pysäytetään metodilla Stop
		bgMusic.Stop();
		audio.Stop();	//SetBG:n valitsema kappale soi tämän objektin lähteestä
		
		Debug.Log("Doing Game Over");
		audio.PlayOneShot(gameOverSound);
		
		(GameObject.Find ("ScoreKeeper").GetComponent("ScoreKeeper") as ScoreKeeper).ReceiveScoreInfo(rscore, rtime, rmaxCombo, rgamemode);
	}

	void Start () {
	}
	
	void Update () {
		if(!allDone){
			timer += Time.deltaTime;
			
			// The thresholds are seconds since the timer started, and each frame moves at most one
			// stage. For example, if the first frame brings the timer to 1.0, stage 0 moves to 1
			// then, and tres appears only on the next frame.
			switch (introStage){
				case 0: if(timer > 0.025f){ introStage = 1; audio.PlayOneShot(roundStartSnd); } break;
				case 1: if(timer > 0.9f){ showable = tres; introStage = 2; } break;
				case 2: if(timer > 1.5f){ showable = dos; introStage = 3; } break;
				case 3: if(timer > 2.1f){ showable = unos; introStage = 4; } break;
				case 4: if(timer > 2.6f){ showable = goGraphic; introStage = 5; } break;
				case 5: if(timer > 3.1f){
					// On a boss skip, showable keeps the go graphic, but OnGUI stops drawing it
					// once allDone is true.
					if(startOnBoss == false){
						// A track chosen through SetBG plays once on this object's own source;
						// without one, bgMusic plays.
						if(bgToPlay != null){
							audio.PlayOneShot(bgToPlay);
						}else{
							bgMusic.Play();
						}
						
						showable = null;
						allDone = true;
					}else{
						(gameHandler.GetComponent("NormalGameHandler") as NormalGameHandler).SkipToBoss();
						allDone = true;
					}
				} break;
			}
		}

		if(Input.GetKeyDown(KeyCode.F2)){
			// Clears the boss flag so the reloaded level starts with the full countdown.
			PlayerPrefs.SetInt("skipToBoss", 0);
			Application.LoadLevel(levelName);
		}
		
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.LoadLevel("mainmenu");
		}
	}
	
	public void SetBG(int bg){
		// Any value other than 1, 2 or 3 leaves the earlier choice in place.
		switch (bg){
			case 1: bgToPlay = firstRound; break;
			case 2: bgToPlay = secondRound; break;
			case 3: bgToPlay = thirdRound; break;
		}
	}
	
	public bool ReadyToStart (){
		return allDone;
	}
	
	public void RestartGame(){
		timer=0;
		introStage=0;
		allDone = false;
	}
}
