/*
 * Runs the typing duel of a boss fight: once ActivateBossFight is called, Update fires an attack
 * word at a random AttackTarget every hyokkaysvali seconds and queues a boss weak-spot word every
 * vulnerablevali seconds. OnGUI reads the text field each frame and passes changed text to
 * Tarkista, which matches it as a prefix of one queued word at a time (kohdesana), chosen by
 * HaeVertailtava from boss words first and then attack words. A finished word removes its
 * projectile or takes one boss hit point. Correct new letters and words raise the combo, and a
 * wrong letter resets it and rolls the input back. The fight ends when either side's hit points
 * reach zero, and the results go to BossIntro.
 */
using UnityEngine;
using System.Collections;

public class BossFightHandler: MonoBehaviour
{
	
	#region Chapter of public objects
	public GameObject projectileSpawner;
		
	public Texture2D combo1x;
	public Texture2D combo2x;
	public Texture2D combo3x;
	public Texture2D combo4x;
	private Texture2D valittucombo;
	
	public Texture2D punainenSydan;
	public Texture2D harmaaSydan;
	
	public Texture2D attackNow;
	
	#endregion
	
	#region Chapter of private objects
	private string valittu;
	private string kirjoitettava = string.Empty;
	private string edellinenKirjoitettava = string.Empty;
	private string prosessoituKirjoitettava = string.Empty;
	private string kohdesana = string.Empty;
	private bool gameOn;
	private string timeAsString;
	
	/// <summary>
	/// Frame-time accumulators: laskuri paces attacks, vulnLaskuri paces weak-spot words, and
	/// timePassed is the fight length reported when the fight ends.
	/// </summary>
	private float laskuri;
	private float vulnLaskuri;
	private float timePassed;
	public float hyokkaysvali;
	public float vulnerablevali;
	
	/// <summary>
	/// comboMeter counts correct letters and words since the last mistake, combo is its display
	/// tier 1 to 4, and maxCombo is the best comboMeter seen, seeded by ActivateBossFight.
	/// </summary>
	private int comboMeter;
	private int combo;
	private int maxCombo;
	
	public int playerHitPoints = 5;
	public int bossHitPoints;
	private int originalHitPoints;
		
	private Sanasto peliSanasto = new Sanasto();
	/// <summary>
	/// ammukset holds attack words in flight and pomoSanat holds boss weak-spot words; if a word is
	/// queued twice, Remove takes out only its first occurrence.
	/// </summary>
	private ArrayList ammukset = new ArrayList();
	private ArrayList pomoSanat = new ArrayList();
	
	private Vector3 sijainti;
	private GUIStyle scoreStyle; 
	private GUIStyle entryStyle;
	private GUIStyle tekstityyli;
	
	private GameObject[] attackTargets;
	private SoundHandler soundManager;
	public Camera peliKamera;
	public int bossIDNumber;
	#endregion

#region Functions

	void Start()
	{
		soundManager = GameObject.Find("SoundHandler").GetComponent("SoundHandler") as SoundHandler;
		
		// The scene name overrides the inspector value before bossIdentify picks the words.
		if(Application.loadedLevelName == "easyCampaign"){
			bossIDNumber = 0;
		}
		else if(Application.loadedLevelName == "normalCampaign")
		{
			bossIDNumber = 1;
		}
		if(Application.loadedLevelName == "hardCampaign")
		{ 
			bossIDNumber = 2; 
		}
		peliSanasto.bossIdentify(bossIDNumber);
		
	
		// Kept so OnGUI can draw a grey heart for each lost point.
		originalHitPoints = playerHitPoints;
		
		attackTargets = GameObject.FindGameObjectsWithTag("AttackTarget");
		valittucombo = combo1x;
		
		entryStyle = ((GameHelper)GameObject.Find("GameHelper").GetComponent("GameHelper")).giveTypingStyle();
       
		scoreStyle = ((GameHelper)GameObject.Find("GameHelper").GetComponent("GameHelper")).giveScoreStyle();
		
		peliKamera = GameObject.Find("Main Camera").GetComponent("Camera") as Camera;
		
		tekstityyli = ((GameHelper)GameObject.Find("GameHelper").GetComponent("GameHelper")).giveTargetStyle();
	}

	private void ExecuteAttack()
	{
		BroadcastMessage("Attack");
		
		// The integer Random.Range excludes its upper bound, so any index from 0 to Length-1 can
		// be picked.
		int targetNumber = Random.Range(0, attackTargets.Length);
		GameObject target = attackTargets[targetNumber];
		string attackWord = peliSanasto.getAttackWord();
		soundManager.playBossAttack(bossIDNumber);
		// Recorded before spawning so HaeVertailtava can match the typed word against it and
		// RemoveWord can clear it.
		ammukset.Add(attackWord);		
		((ProjectileSpawner)projectileSpawner.GetComponent("ProjectileSpawner")).Spawn(attackWord, target);
	}

	public void ActivateBossFight(int rmaxCombo, int rcombo)
	{
		maxCombo = rmaxCombo;
		comboMeter = rcombo;
		gameOn = true;
	}
	
	public void PlayerTakesHit()
	{
		playerHitPoints--;
		Debug.Log("Player hit points left: " + playerHitPoints);
	}
	
	void Update()
	{
		// Tier from comboMeter: 0 to 24 gives 1, 25 to 49 gives 2, 50 to 74 gives 3, and 75 or
		// more caps at 4; for example 60/25 is 2, plus 1 gives 3.
		combo = Mathf.Min((comboMeter/25)+1,4);
		
		if(Input.GetKeyDown(KeyCode.F8))
		{
			Application.LoadLevel(Application.loadedLevelName);
		}
		
		// Return checks the text once more and then clears the input whatever the result, so a
		// half-typed word is dropped; because of the else, the fight timers skip the frame Return
		// is pressed.
		if(Input.GetKeyDown(KeyCode.Return))
		{
			if(kirjoitettava != string.Empty)
			{
				Tarkista(kirjoitettava);
				kirjoitettava = string.Empty;
				edellinenKirjoitettava = string.Empty;
				prosessoituKirjoitettava = string.Empty;
			}
		}
		
		else if(gameOn)
		{		
			laskuri +=  Time.deltaTime;
			vulnLaskuri += Time.deltaTime;
			timePassed += Time.deltaTime;
			if(laskuri > hyokkaysvali)
			{
				ExecuteAttack();
				laskuri = 0;
			}
			
			if(vulnLaskuri > vulnerablevali)
			{
				pomoSanat.Add(peliSanasto.getBossVuln());
				vulnLaskuri = 0;
				
			}
			
			// Both end conditions are tested in the same frame; setting gameOn to false stops the
			// timers here and all drawing in OnGUI.
			if(playerHitPoints <= 0)
			{
				((ProjectileSpawner)projectileSpawner.GetComponent("ProjectileSpawner")).TuhoaKaikki();
				gameOn = false;
				((BossIntro)gameObject.GetComponent("BossIntro")).DoGameOver(timePassed, maxCombo);
							
			}
			if(bossHitPoints == 0)
			{
				PlayerPrefs.SetInt("skipToBoss", 0);
				((ProjectileSpawner)projectileSpawner.GetComponent("ProjectileSpawner")).TuhoaKaikki();
				gameOn = false;
				gameObject.SendMessage("Die", null, SendMessageOptions.DontRequireReceiver);
				((BossIntro)gameObject.GetComponent("BossIntro")).MakeBossDisappear(maxCombo, timePassed);
				
			}
			
		}
	}
	
	/// <summary>
	/// Checks typed text against the current target. With no target, it asks HaeVertailtava for one
	/// and recurses once with the target set. An exact match finishes the word, and a prefix match
	/// accepts the text. Anything else tries another target, and failing that restores the last
	/// accepted text and zeroes the combo. Text longer than the target fits no branch and changes
	/// nothing. Example: with target "fire", typing "fi" then "fx" fails the prefix test, and if no
	/// queued word starts with "fx" the box returns to "fi".
	/// </summary>
	void Tarkista(string sana)
	{
		if(kohdesana.Length == 0)
		{			
			if(HaeVertailtava(sana))
			{
				Tarkista(sana);
				
			}
			else 
			{
				kirjoitettava = edellinenKirjoitettava;
				prosessoituKirjoitettava = edellinenKirjoitettava;
				soundManager.playWrongKey();
				comboMeter = 0;
			}
		}
		
		else if(sana == kohdesana)
		{
			kirjoitettava = string.Empty;
			comboMeter++;
			
			if(comboMeter > maxCombo)
			{
				maxCombo = comboMeter;
			}
			
			edellinenKirjoitettava = string.Empty;
			prosessoituKirjoitettava = string.Empty;
			
			RemoveWord(sana);
			soundManager.playRightWord();
			sana = string.Empty;
			kohdesana = string.Empty;
		}
		
		else if(sana.Length <= kohdesana.Length)
		{
		
			if(sana == kohdesana.Substring(0,sana.Length))
			{
				// Only a new letter counts; a deletion or a text checked again adds nothing.
				if(sana.Length > edellinenKirjoitettava.Length)
				{
					comboMeter++;
					soundManager.playRightKey();
				}
				if(comboMeter > maxCombo)
				{
					maxCombo = comboMeter;
				}
				
				prosessoituKirjoitettava = sana;
				edellinenKirjoitettava = sana;
				kirjoitettava = sana;
			}
			else if(HaeVertailtava(sana))
			{
				Tarkista(sana);
			}
			else
			{
				kirjoitettava = edellinenKirjoitettava;
				prosessoituKirjoitettava = edellinenKirjoitettava;
				comboMeter = 0;
				soundManager.playWrongKey();
			}
		}	

	}
	
	/// <summary>
	/// Attack words are checked before boss words, so a word in both lists only clears the
	/// projectile.
	/// </summary>
	void RemoveWord(string sana)
	{
		if (ammukset.Contains(sana))
			{
				((ProjectileSpawner)projectileSpawner.GetComponent("ProjectileSpawner")).Tarkista(sana);
				ammukset.Remove(sana);
			}
			
		else if (pomoSanat.Count != 0 && pomoSanat.Contains(sana))
			{
				bossHitPoints--;
				pomoSanat.Remove(sana);
			}
		
	}
	
	/// <summary>
	/// Takes the first queued word that starts with the text, searching boss weak-spot words before
	/// attack words, and stores it as the target.
	/// </summary>
	bool HaeVertailtava(string sana)
	{		
		foreach(string sanaY in pomoSanat)
		{
			if(sana.Length <= sanaY.Length && sana == sanaY.Substring(0,sana.Length))
			{
				kohdesana = sanaY;
				return true;
			}
					
		}
		
		foreach(string sanaY in ammukset)
		{
		
			if(sana.Length <= sanaY.Length && sana == sanaY.Substring(0,sana.Length))
			{
				kohdesana = sanaY;
				return true;
			}
		}
		
		return false;
	}
	
	void OnGUI()
	{
		if(gameOn)
		{
			GUI.SetNextControlName("tekstiboksi");
			// The field always shows prosessoituKirjoitettava, so after Tarkista rolls back a
			// rejected keystroke, it disappears from the box on the next GUI pass.
			kirjoitettava = GUI.TextField(new Rect(Screen.width/2-350, Screen.height-100, 700, 75), prosessoituKirjoitettava,entryStyle);
			
			// Refocuses the field whenever nothing has focus, so the player can type without
			// clicking.
			if(GUI.GetNameOfFocusedControl() == string.Empty)
   			{
       		 GUI.FocusControl("tekstiboksi");
			}
			
			// Only text that differs from the last accepted text is checked, so frames with no new
			// input do no work.
			if(edellinenKirjoitettava != kirjoitettava)
			{
			Tarkista(kirjoitettava);
			}
			
			switch (combo)
			{
			case 1:
				valittucombo = combo1x;
				break;
			case 2:
				valittucombo = combo2x;
				break;
			case 3:
				valittucombo = combo3x;
				break;
			case 4:
				valittucombo = combo4x;
				break;
			}
			
			// Bottom-aligns combo images of any height: the top is at
			// Screen.height-210+113-height, so every image's bottom edge lands at
			// Screen.height-97.
			GUI.Label(new Rect(0+100, (Screen.height-210)+(113-valittucombo.height),
				valittucombo.width, valittucombo.height), valittucombo);
 			
			
			GUI.Label(new Rect(0+50, Screen.height-100, 350, 50), "COMBO:" + comboMeter, scoreStyle);
							
			// Draws one heart per starting hit point, 25 pixels apart from x=50: red for points
			// left and grey for points lost.
			for(int i = 0; i < originalHitPoints; i++)
			{
				if(i < playerHitPoints)
				{
					GUI.DrawTexture(new Rect((0+50-5)+(25*i)+5,50, punainenSydan.width, punainenSydan.height), punainenSydan);
				}
				else if (i >= playerHitPoints)
				{
					GUI.DrawTexture(new Rect((0+50-5)+(25*i)+5,50, harmaaSydan.width, harmaaSydan.height), harmaaSydan);
				}				
			}
			
			// Only the oldest weak-spot word is shown above the boss; WorldToScreenPoint measures
			// y from the bottom, so it is flipped with Screen.height.
			if(pomoSanat.Count > 0)
			{
				sijainti = peliKamera.WorldToScreenPoint(transform.position);
				
				GUI.Box(new Rect(sijainti.x - (200 / 2), (Screen.height - sijainti.y) - 25 , 200, 25), pomoSanat[0] as string, tekstityyli);
				GUI.DrawTexture(new Rect(Screen.width/2-attackNow.width/2, 150, attackNow.width, attackNow.height), attackNow);
			
			}
		}	
	
	}
#endregion
}
