/*
 * Stages the boss's entrance and exit and reports the run's score. PrepareBossFight stores the
 * pre-boss state, moves the camera and starts a countdown. After delayBeforeMove the boss glides
 * to endPoint while a siren banner blinks; after a further justStandThereOK a full-screen scroll
 * shows before BossFightHandler is activated. MakeBossDisappear sends the boss back to startPoint
 * and reports the score with bonus on arrival, while DoGameOver reports the pre-boss score at
 * once. Both fade out the fight music.
 */
using UnityEngine;

public class BossIntro : MonoBehaviour {
	
	public GameObject startPoint;
	public GameObject endPoint;
	
	public Texture2D bossInc;
	public Texture2D bossScroll;
	
	public AudioSource incidental;
	public AudioClip bossSiren;
	public AudioClip bossSpawnSound;
	public AudioClip gameOverSound;
	public AudioClip bossDeathSound;
	
	public int bossBonus;
	public float movementSpeed;
	public float leavingSpeed;
	public float delayBeforeMove;
	public float justStandThereOK;
	
	public AudioSource bossFightBG;
	
	private bool bossMoving = false;
	private bool settingUp = false;
	private Vector3 bossDestination;
	private bool showBossInc = false;
	private float bossSetUpTimer = 0.0f;
	private bool showBossScroll = false;
	private bool bossMovingBack = false;
	
	private Difficulty vaikeustaso;
	private int scoreBeforeBoss;
	private int DifficultyAsInt;
	
	private float gameTime;
	private int combo;
	private int maxCombo;
	private float matchTime;
	private bool countingDown;
	private float timer;
	private bool readyToMove;
	private bool scrollDelay;
	private int adjustedPoints;
	private bool fadeOutBossMusic;
	
	void Start()
	{
		// A leaving speed of zero falls back to the approach speed.
		if(leavingSpeed == 0)
		{
			leavingSpeed = movementSpeed;
		}
	}
	
	void OnGUI()
	{
		if(settingUp && showBossInc)
		{
			GUI.DrawTexture(new Rect(Screen.width/2-bossInc.width/2, 250, bossInc.width, bossInc.height), bossInc);
		}
		
		if(showBossScroll)
		{
			GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), bossScroll, ScaleMode.StretchToFill);
		}
	}
	
	void Update()
	{
		
		
		// Volume drops by 0.2 per frame, not per second, so a fade from full volume takes about
		// five frames.
		if(fadeOutBossMusic)
		{
			if(bossFightBG.volume > 0)
			{
				bossFightBG.volume -= 0.2f;
			}
			if(bossFightBG.volume <= 0)
			{
				fadeOutBossMusic = false;
			}
		}
		
		// timer is shared by this countdown and by scrollDelay; each phase resets it when done,
		// and the two never run at the same time.
		if(countingDown)
		{
		timer += Time.deltaTime;
		
			if(timer > delayBeforeMove)
			{
				countingDown = false;
				MakeBossAppear();
				timer = 0.0f;
			}
		}
		
		
		if(settingUp || showBossScroll || bossMovingBack || scrollDelay)
		{
			
			// bossSetUpTimer drives both the one-second banner blink and the ten-second scroll.
			// Blink toggles keep resetting it during scrollDelay, so the scroll starts with it
			// below one second and lasts roughly nine to ten seconds.
			bossSetUpTimer += Time.deltaTime;
						
			if(showBossScroll && bossSetUpTimer > 10f)
			{
				showBossScroll = false;
				settingUp = false;
				StartBossFight(maxCombo, combo);				
			}
			
			else if(!showBossScroll && !bossMovingBack && bossSetUpTimer > 1f)
			{
				if(!showBossInc)
				{
					incidental.PlayOneShot(bossSiren);
					showBossInc = true;
					bossSetUpTimer = 0;
				}
				
				else
				{
					showBossInc = false;
					bossSetUpTimer = 0;
				}	
			}
			
			if(scrollDelay)
			{
				
				timer += Time.deltaTime;
				
				if(timer > justStandThereOK)
				{
					scrollDelay = false;
					showBossScroll = true;
					timer = 0.0f;
				}
			}
			
			
			if(bossMoving)
			{
		
				// A Lerp factor of movementSpeed*deltaTime covers a fixed share of the remaining
				// distance each frame, so the boss eases in and relies on the one-unit check
				// below; for example, speed 2 at 60 fps closes about 3% per frame.
				transform.position = Vector3.Lerp(gameObject.transform.position, bossDestination, movementSpeed * Time.deltaTime);
				
				// Arrival clears settingUp, which stops the banner from drawing, and starts the
				// pause before the scroll.
				if(Vector3.Distance(transform.position, endPoint.transform.position) < 1)
				{
					bossMoving = false;
					settingUp = false;
					scrollDelay = true;
				}	
			}
			
			else if (bossMovingBack)
			{
				transform.position = Vector3.Lerp(gameObject.transform.position, bossDestination, leavingSpeed * Time.deltaTime);
				if(Vector3.Distance(transform.position, startPoint.transform.position) < 1)
				{
					bossMovingBack = false;
					// Win scores are reported only once the boss is back near startPoint.
					SendHighScores();
				}
				
			}
				
		}
			
		
	}
	/// <summary>
	/// A loss reports the pre-boss score with no bonus and difficulty codes 1 to 3, while
	/// SendHighScores uses codes 4 to 6 for a win.
	/// </summary>
	public void DoGameOver(float rMatchTime, int rMaxCombo)
	{
		fadeOutBossMusic = true;
		incidental.PlayOneShot(gameOverSound);
		
		if(rMaxCombo > maxCombo)
		{
			maxCombo = rMaxCombo;
		}
		// The fight length adds to matchTime, and the higher of the two max combos is kept.
		matchTime += rMatchTime;
	
		adjustedPoints = scoreBeforeBoss;
		
		switch (vaikeustaso)
		{
		case Difficulty.Easy:
			DifficultyAsInt = 1;
			break;
		case Difficulty.Medium:
			DifficultyAsInt = 2;
			break;
		case Difficulty.Hard:
			DifficultyAsInt = 3;
			break;
		}
		
		((ScoreKeeper)GameObject.Find("ScoreKeeper").GetComponent("ScoreKeeper")).ReceiveScoreInfo(adjustedPoints, matchTime, maxCombo, DifficultyAsInt);
		
	}
	
	void SendHighScores()
	{
		
		fadeOutBossMusic = true;
		
			switch (vaikeustaso)
		{
		case Difficulty.Easy:
			DifficultyAsInt = 4;
			break;
		case Difficulty.Medium:
			DifficultyAsInt = 5;
			break;
		case Difficulty.Hard:
			DifficultyAsInt = 6;
			break;
		}
		
		
		
		((ScoreKeeper)GameObject.Find("ScoreKeeper").GetComponent("ScoreKeeper")).ReceiveScoreInfo(adjustedPoints, matchTime, maxCombo, DifficultyAsInt);
		
	}
	
	/// <summary>
	/// Must run before the fight starts; the stored maxCombo and combo later reach BossFightHandler
	/// through StartBossFight.
	/// </summary>
	public void PrepareBossFight(Difficulty vaikeus, int pisteet, int rmaxCombo, int rcombo)
	{
		vaikeustaso = vaikeus;
		maxCombo = rmaxCombo;
		combo = rcombo;
		scoreBeforeBoss = pisteet;
		incidental.PlayOneShot(bossSpawnSound);
		
		((BossCamera)GameObject.Find("Main Camera").GetComponent("BossCamera")).MoveToBossFight();
		
		settingUp = true;
		countingDown = true;
	}
	
	void StartBossFight(int smaxCombo, int scombo)
	{
		bossFightBG.loop = true;
		bossFightBG.Play();
		((BossFightHandler)gameObject.GetComponent("BossFightHandler")).ActivateBossFight(smaxCombo, scombo);
	}
	
	void MakeBossAppear()
	{
		bossDestination = endPoint.transform.position;
		bossMoving = true;
		gameObject.SendMessage("Awaken", null, SendMessageOptions.DontRequireReceiver);
	}
	
	public void MakeBossDisappear(int rmaxCombo, float tappoAika)
	{
		fadeOutBossMusic = true;
		incidental.PlayOneShot(bossDeathSound);
		bossDestination = startPoint.transform.position;
		bossMovingBack = true;
		if(rmaxCombo > maxCombo)
		{
			maxCombo = rmaxCombo;
		}
		
		// Set here for SendHighScores, which reads it once the boss has left.
		adjustedPoints = scoreBeforeBoss + bossBonus;
		
		matchTime += tappoAika;
		
	}
}
