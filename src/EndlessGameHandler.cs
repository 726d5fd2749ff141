using UnityEngine;
using System.Collections;			//LIstojen käyttöä varten
using System.Collections.Generic;	//Dictionareiden käyttöä varten


/// <summary>
/// Runs one endless round: picks free gauge boxes on a timer, puts a word on each, checks the typed
/// text against the active words, and ends the round when the meter passes vMax.
/// </summary>
public class EndlessGameHandler : MonoBehaviour {
	/* Pelikonfiguraatiot */
	public float aktivointienVali = 5;			//Aktivointien välinen aika sekunteina
	
	/* Sanaston määrittely */
	Sanasto peliSanasto = new Sanasto();

	/* Määrittelee muistiin tullessa boolean arvonsa */
	protected bool gameOn = false;
	bool showLogo = false;
	bool gameOff = false;
	bool boxiValittu = false;
	bool isGameOver = false;
	bool kohdeValittu = false;
	bool olina = false;

	/* Määrittelee dictionaryt ja listat */
	Dictionary<string, GameObject> aktiiviset = new Dictionary<string, GameObject>();
	Dictionary<string, float> aikaLista = new Dictionary<string, float>();
	ArrayList arvotutSanat = new ArrayList();


	/* Määrittelee vaikeusarvot */
	public Difficulty vaikeustaso;
	protected int pelimuoto = 0;	//Tuloksiin menevä pelimuoto, 0 = endless
	float nayttopisteet = 0;
	float laskuri = 0;
	float timePassed;
	protected int timeLeft;
	int vKorkeus;
	public int pisteet = 0;			//Kokonaispisteet
	int yhteispisteet = 0;			//Montako pistettä sanan kirjoittaminen on yhteensä
	int luku;
	int combo;						//Pisteiden kerroin
	protected int comboMeter;		//Tavallaan combo mutta ei kerro pisteitä
	protected int maxCombo = 0;
	int pistelasku;
	public float startTime;
	public float vMax;				//Voltmittarin maksimi
	protected float vKayra;			//Voltmittarin arvo
	public float vKerroin;			//Normi guagelaskun kerroin
	float vaikeusFloat;				//Kuinka paljon pelin vaikeutta on nostettu
	
	/* Määrittelee käytettävät peli-objektit */
	public GameObject gameStarter;	//Aloittaa pelin ja tekee kuvaa sekä soittaa äänen
	public GameObject floatPrefab;
	SoundHandler incidental; 		//SoundHandler skripti
	
	protected GUIStyle timeStyle;	//Kellon GUIStylen määritys
	GUIStyle scoreStyle;			//Pisteiden GUIStylen määritys
	GUIStyle entryStyle;			//Tekstikentän GUIStylen määritys
	
	string valittu;					//Tämänhetkinen aktivoitava sana
	string timeAsString;
	
	/* Kuvat ja äänet */
	public Texture2D timeBox;
	public Texture2D gameOver;
	public Texture2D[] vGrafiikka;			//Voltmittarin grafiikkavektori
	Texture2D valittuV;						//Tämänhetkinen voltmittarin grafiikka
	public Texture2D vCurve;				//Voltmittarin grafiikka
	public Texture2D JohnnyNicePainter;
	public Texture2D combo1x;				//Comboteos
	public Texture2D combo2x;				//Comboteos
	public Texture2D combo3x;				//Comboteos
	public Texture2D combo4x;				//Comboteos
	Texture2D valittucombo;					//Comboteos

	
	public AudioSource guagemolina;			//Voltmittarin äänilähde
	public AudioClip right;
	public AudioClip wordRight;
	public AudioClip pointGet;
	public AudioClip wrong;
	
	string kirjoitettava = string.Empty;
	string edellinenKirjoitettava = string.Empty;
	string prosessoituKirjoitettava = string.Empty;
	string kohdesana = string.Empty;
	
	bool playDing = true;
	
	GameObject[] guageboxit;
	GameObject guagebox;

	protected virtual void Start(){
		incidental = GameObject.Find("SoundHandler").GetComponent("SoundHandler") as SoundHandler;
		guagemolina.volume = 0.0f;
		guagemolina.ignoreListenerVolume = true;
		guagemolina.Play();
		valittucombo = combo1x;
		
		valittuV = vGrafiikka[0];
		

		entryStyle = (GameObject.Find("GameHelper").GetComponent("GameHelper") as GameHelper).giveTypingStyle();
		SetDifficulty(vaikeustaso);
		// Difficulty grows by 1.0 per minute of play, starting from the enum value of the chosen
		// level.
		vaikeusFloat = (int)vaikeustaso;

		guageboxit = GameObject.FindGameObjectsWithTag("guagebox");
		timeStyle = (GameObject.Find("GameHelper").GetComponent("GameHelper") as GameHelper).giveTimeStyle();
		scoreStyle = (GameObject.Find("GameHelper").GetComponent("GameHelper") as GameHelper).giveScoreStyle();
		guagemolina.volume = 1.0f;
	}



	void Awake(){
		Screen.showCursor = false; //Hiiri pois päältä
	}

	protected virtual void OnGUI(){
		if(gameOn){
			// The cursor is hidden and there is nothing else to click, so focus is forced back to
			// the field every frame to keep keystrokes going into it.
			if(GUI.GetNameOfFocusedControl() != "tekstiboksi"){
				GUI.FocusControl ("tekstiboksi");
			}

			//voltmittarin animaatio/grafiikka
			GUI.DrawTexture(new Rect(Screen.width-110, Screen.height-300, 36, 178), valittuV);
			//Voltmittarin käyrän grafiikka
			GUI.DrawTexture(new Rect(Screen.width-100 - (vCurve.width/2), Screen.height - 100, vCurve.width, vCurve.height), vCurve);
			
			//Pelin näkyvät pisteet
			GUI.Label(new Rect(50, 50, 500, 100), "Score: " + (int)nayttopisteet, scoreStyle);

			// Bottom-aligns combo images of different heights inside a 113 px slot; an 80 px image
			// is drawn 33 px lower.
			GUI.Label(new Rect(100, Screen.height-210 + (113-valittucombo.height), valittucombo.width, valittucombo.height), valittucombo);
			GUI.Label(new Rect(50, Screen.height-100, 400, 50), "COMBO: " + comboMeter, scoreStyle);
			

			//tekstintyönnöskenttä
			GUI.SetNextControlName("tekstiboksi");
			// The field is fed the accepted text rather than what was typed, so a rejected
			// character disappears on the next GUI pass.
			kirjoitettava = GUI.TextField(new Rect(Screen.width/2 - 350, Screen.height - 100, 700, 75), prosessoituKirjoitettava, entryStyle);

			if(edellinenKirjoitettava != kirjoitettava){
				Tarkista(kirjoitettava); //jos tekstikenttään on lisätty jotain uutta, tarkastetaan siitä löytyykö kirjainta
			}

			// Each backspace costs one combo point, never going below zero.
			if(Input.GetKeyDown(KeyCode.Backspace)){
				comboMeter--;
				if(comboMeter < 0){
					comboMeter = 0;
				}
			}
		}
		
		switch(combo){
		case 1: valittucombo = combo1x; break;
		case 2: valittucombo = combo2x; break;
		case 3: valittucombo = combo3x; break;
		case 4: valittucombo = combo4x; break;
		}

		
	}

	void RestartGame(){
		SetDifficulty(vaikeustaso);
		
		gameOff = false;
		vKayra = 0;
		peliSanasto.reset();
		pisteet = 0;
		nayttopisteet = 0;
		laskuri = 0;
		timePassed = 0;
		combo = 0;
		guagemolina.volume = 0;
		AdjustV(vKayra);
		(gameStarter.GetComponent("GameStarter") as GameStarter).RestartGame();
	}

	/// <summary>
	/// vGrafiikka needs at least 10 frames, one per 10-point band: a value of 35 shows frame 3, and
	/// anything over 90 shows frame 9.
	/// </summary>
	public int AdjustV(float luku){
		if(luku > 90){ 	valittuV = vGrafiikka[9];
		}else if(luku > 80){ valittuV = vGrafiikka[8];
		}else if(luku > 70){ valittuV = vGrafiikka[7];
		}else if(luku > 60){ valittuV = vGrafiikka[6];
		}else if(luku > 50){ valittuV = vGrafiikka[5];
		}else if(luku > 40){ valittuV = vGrafiikka[4];
		}else if(luku > 30){ valittuV = vGrafiikka[3];
		}else if(luku > 20){ valittuV = vGrafiikka[2];
		}else if(luku > 10){ valittuV = vGrafiikka[1];
		}else { valittuV = vGrafiikka[0]; 
		}

		return -1;
	}

	protected virtual void Update (){
		// Integer division gives 25 correct keys per step: a meter of 0–24 gives x1, 25–49 gives
		// x2, 50–74 gives x3, and 75 or more stays at x4.
		combo = Mathf.Min((comboMeter/25)+1, 4);

		if(vKayra < 0){
			vKayra = 0;
		}

		// The hum is audible from 35 upward; at 60 the volume is 0.25.
		if(isGameOver == false){
			guagemolina.volume = (vKayra - 35)/100;		//Voltmittarin äänenvoimakkuus on 0, jos arvo ei ole yli 35
		}

		/* Alla olevat ovat testikeyejä sekä pelin, että niiden ohjelmoinnin puolella */
		if(Input.GetKeyDown(KeyCode.F2)){
			Application.LoadLevel(Application.loadedLevelName);
		}
		
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.LoadLevel("mainmenu");
		}
		
		if(Input.GetKeyDown(KeyCode.Return)){
			if(kirjoitettava != string.Empty){
				Tarkista(kirjoitettava);
				kirjoitettava = string.Empty;
				edellinenKirjoitettava = string.Empty;
				prosessoituKirjoitettava = string.Empty;
			}
		}

		/* Jos peli ei ole päällä tai aloitettu tulee alla oleva, jos peli on jo aloitettu, siirrytään alla olevaan */
		if(gameOn == false && isGameOver == false){
			// The round starts only after the intro countdown reports it has finished; isGameOver
			// keeps it from starting again after EndGame.
			if((gameStarter.GetComponent("GameStarter") as GameStarter).ReadyToStart()){
				gameOn = true; //jos spawner ilmoittaa olevansa valmis itsessään, peli asetetaan päälle.
			}
		}else if(gameOn){
			vaikeusFloat += Time.deltaTime/60;
			// On Hard, each time the counter passes 2.5 it drops back to 2.01, so about every 29 s
			// the spawn interval shrinks by 0.03, until it is 1 s or less.
			if(vaikeusFloat > 2.5f && vaikeustaso == Difficulty.Hard && aktivointienVali > 1){
				aktivointienVali -= 0.03f;
				vaikeusFloat = 2.01f;
			}

			// SetDifficulty resets vKerroin to the base rate for the level, which discards the
			// increases added per active word.
			if(vaikeusFloat > 2 && vaikeustaso != Difficulty.Hard){
				SetDifficulty(Difficulty.Hard);
			}else if(vaikeusFloat > 1 && vaikeusFloat < 2 && vaikeustaso != Difficulty.Medium){
				// This runs only once, because the level is Medium afterwards.
				aktivointienVali -= 0.15f;
				SetDifficulty(Difficulty.Medium);
			}

			if(vKayra > vMax){
				EndGame();
			}

			// The overflow check above uses last frame's value, so the game ends one frame after
			// the meter passes vMax.
			vKayra += 1 * Time.deltaTime * vKerroin;
			AdjustV(vKayra);
			
			laskuri += Time.deltaTime;
			timePassed += Time.deltaTime;

			if(laskuri > aktivointienVali){ //Laskurin muuttuja määrää kuinka usein aktivointeja suoritetaan pelin aikana
				laskuri = 0;
				// Aktivoi loops until it finds a free box, so it must not be called when every box
				// is in use; the timer still resets, and the next try waits a full interval.
				if(aktiiviset.Count < guageboxit.Length){
					Aktivoi();
					// Each live word speeds up the meter; at difficulty 1.4 it adds 0.3 + 0.1 =
					// 0.4, and solving the word subtracts the same formula.
					vKerroin += (0.3f + (Mathf.Floor(vaikeusFloat)/10));
				}
			}
			
			if(nayttopisteet < pisteet){
				if(pisteet - nayttopisteet < 0.5f){
					nayttopisteet = pisteet;
				}
				
				// The shown score closes 10 × deltaTime of the gap each frame (about a sixth at 60
				// fps) and snaps to the real score once the gap is under 0.5.
				nayttopisteet += (pisteet - nayttopisteet) * Time.deltaTime*10;
			}
		}
	}

	void LaskePisteet(string sana, float aika){
		float nytt = Time.time;			//Mikä nykyinen aika on, avuksi seuraavalla rivillä
		pistelasku = 0;
		float kerroin = 1;
		
		/* Pisteitä saa enemmän, mitä nopeammin sana kirjoitetaan aktivoinnin jälkeen (alle 5 sekunnissa enintään 6 kertaa enemmän) */
		if(nytt - aika < 5){
			// Typing a word within 5 s of its activation gives a bonus: a 5-letter word finished
			// after 2 s at combo 3 scores 5 × 4 × 3 = 60.
			kerroin = 6 - (nytt - aika);
			if(kerroin < 1){
				kerroin = 1;
			}
		}
		
		pistelasku += (int)(sana.Length * kerroin * combo);
		pisteet += pistelasku;
		
		//Koska maailman asennon muuttaminen screen asennoksi on ruman työläs, se suoritetaan tällä rivillä, tai oikeammin seuraavalla
		Vector3 asento = aktiiviset[sana].transform.position;
		Vector2 laskennallinenAsento = (GameObject.Find("Main Camera").GetComponent("Camera") as Camera).WorldToScreenPoint(asento);
		
		GameObject scoreri = (GameObject)Instantiate(floatPrefab);
		scoreri.GetComponent<ScoreHover>().DisplayScore(new Vector2(laskennallinenAsento.x-50, laskennallinenAsento.y), ""+pistelasku, 2);
	}

	/// <summary>
	/// Handles each change to the text. With no target yet, it picks the first active word that the
	/// text starts with. A wrong character is rejected by restoring the previous text; it also
	/// zeroes the combo and raises the meter by 1.
	/// </summary>
	void Tarkista(string sana){
		//sana - päivitetty kirjoitettava entryfield twekille
		//kohdesana - aktiiviselt listalta valittu sana
		
		//Jos kohdesanaa ei ole valittu, joutuu pelin etsimään sellaisen
		if(kohdesana.Length == 0){
			if(HaeVertailtava(sana)){
				// This recursion ends, because the new target starts with sana, so the next call
				// takes the full-match or prefix branch.
				Tarkista(sana);
			}else{
				kirjoitettava = edellinenKirjoitettava;
				prosessoituKirjoitettava = edellinenKirjoitettava;
				incidental.playWrongKey();
				comboMeter = 0;
				vKayra += 1;
			}
		}else if(sana == kohdesana){
			incidental.playRightWord();
			kirjoitettava = string.Empty;
			comboMeter++;
			// Must run before the Remove calls below, because it reads both the activation time
			// and the box position for this word.
			LaskePisteet(sana, aikaLista[sana]);
			
			if(comboMeter > maxCombo){
				maxCombo = comboMeter;
			}

			edellinenKirjoitettava = string.Empty;
			prosessoituKirjoitettava = string.Empty;
			
			aktiiviset[sana].SendMessage("Sammuta", null, SendMessageOptions.RequireReceiver);
			
			// A solved word drops the meter by its length plus 3.5; a 6-letter word lowers it by
			// 9.5.
			vKayra -= sana.Length + 3.5f;
			aktiiviset.Remove(sana);
			aikaLista.Remove(sana);
			sana = string.Empty;
			kohdesana = string.Empty;
			
			vKerroin -= (0.3f + (Mathf.Floor(vaikeusFloat)/10));
			kohdeValittu = false;
			kohdesana = string.Empty;
		} else if(sana.Length <= kohdesana.Length){
			if(sana == kohdesana.Substring(0, sana.Length)){
				// Only a new letter counts, so a backspace keeps its cost and a text checked again adds nothing.
				if(sana.Length > edellinenKirjoitettava.Length){
					comboMeter++;
					incidental.playRightKey();
				}
				if(comboMeter > maxCombo){
					maxCombo = comboMeter;
				}

				prosessoituKirjoitettava = sana;
				edellinenKirjoitettava = sana;
				kirjoitettava = sana;			
				aktiiviset[kohdesana].SendMessage("setKirj", sana, SendMessageOptions.RequireReceiver);
			}else{
				// If the text no longer fits the current target, it may fit another word, and the
				// target switches to that word.
				if(HaeVertailtava(sana)){
					Tarkista(sana);
				}else{
					kirjoitettava = edellinenKirjoitettava;
					prosessoituKirjoitettava = edellinenKirjoitettava;
					vKayra += 1;
					comboMeter = 0;
					incidental.playWrongKey();
				}
			}
		}
	}
	
	/// <summary>
	/// Makes the first active word that starts with sana the target, and clears the typed marks on
	/// the old target. Dictionary order is not guaranteed, so when several words share a prefix the
	/// choice is arbitrary.
	/// </summary>
	bool HaeVertailtava(string sana){
		foreach(KeyValuePair<string, GameObject> apu in aktiiviset){
			if(apu.Key.StartsWith(sana, System.StringComparison.Ordinal)){
				if(kohdesana != string.Empty){
					aktiiviset[kohdesana].SendMessage("resetKirj", null, SendMessageOptions.RequireReceiver);
				}
				
				kohdesana = apu.Key;
				
				return true;
			}
		}
		return false;
	}

	/* Asettaa vaikeuspiirteet tasolle */
	protected void SetDifficulty(Difficulty muutosVaikeus){
		vaikeustaso = muutosVaikeus;
		switch (muutosVaikeus){
		case Difficulty.Easy : {			
			vKerroin =  5;
		}break;
		case Difficulty.Medium : {			
			vKerroin = 5.5f;
		}break;
		case Difficulty.Hard : {
			vKerroin = 6;
		}break;
		}
	}
	
	
	/* Aktivoi mittarit */
	void Aktivoi(){
		/* Etsitään boxi, jossa ei ole valmiiksi tuotettua sanaa */
		while (boxiValittu == false){
			// Retries random boxes until it finds one not already holding a word; the caller makes
			// sure a free one exists.
			luku = Random.Range(0, guageboxit.Length); //Valitaan satunnainen boxi
			if(aktiiviset.ContainsValue(guageboxit[luku]) == false){ //Verrataan onko kyseinen boxi jo listalla
				guagebox = guageboxit[luku]; //Merkitään boxi
				boxiValittu = true; //Boolean muuttuja todistaa boksin olemassaolon loopille
			}
		}
		
		/* Kun kelvollinen boksi on löytynyt, aletaan määritellä meininkiä siellä */
		valittu = peliSanasto.getWord(vaikeustaso);
		// Words are dictionary keys, so the chosen word must not already be active.
		aktiiviset.Add(valittu, guagebox);
		aikaLista.Add(valittu, Time.time);
		guagebox.SendMessage("Aktivoi", valittu, SendMessageOptions.RequireReceiver);

		
		boxiValittu = false; //Nollataan boxin valinta	
	}
	
	/* Lopettaa pelin */
	void EndGame(){
		laskuri = 0;
		isGameOver = true;
		gameOn = false;
		TyhjennaBoxit();
		guagemolina.volume = 0.07f;
		(GameObject.Find("GameStarter").GetComponent("GameStarter") as GameStarter).DoGameOver(pisteet, timePassed, maxCombo, pelimuoto);
	}
	
	/* Sammuttaa boksit ja tyhjentää kirjoitustilan */
	protected void TyhjennaBoxit(){
		if (aktiiviset.Count > 0){
			foreach(KeyValuePair<string,GameObject> ita in aktiiviset){
				ita.Value.SendMessage("Sammuta", null, SendMessageOptions.RequireReceiver);
			}
			aktiiviset.Clear();
		}
		
		if (aikaLista.Count > 0){
			aikaLista.Clear();
		}
		kohdesana = string.Empty;
		kirjoitettava = string.Empty;
		edellinenKirjoitettava = string.Empty;
		prosessoituKirjoitettava = string.Empty;
	}

}
