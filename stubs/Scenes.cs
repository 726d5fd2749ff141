// The stand-in scenes: what the engine's scene files would hold, the objects the scripts find and their public fields; art and sound are blank named placeholders (named after their field, arrays with an index).
using System.Linq;
using UnityEngine;

/// <summary>
/// Register ties each level name to a builder that creates that level's objects and fills in their
/// fields. The three campaigns share Campaign and differ only in level name, difficulty and boss id
/// (0, 1, 2). Campaign first calls Round, which builds the camera, sounds, gauge boxes, big screen,
/// banner and countdown, and returns the handler. Only after that does Campaign add the boss camera
/// and the boss, because both look up the "Main Camera" that Round created. Splash is the one
/// builder that makes GameHelper and ScoreKeeper.
/// </summary>
public static class Scenes {
	public static void Register() {
		Host.AddLevel("splash", Splash);
		Host.AddLevel("mainmenu", MainMenu);
		Host.AddLevel("endlessDemo", EndlessDemo);
		Host.AddLevel("easyCampaign", () => Campaign("easyCampaign", Difficulty.Easy, 0));
		Host.AddLevel("normalCampaign", () => Campaign("normalCampaign", Difficulty.Medium, 1));
		Host.AddLevel("hardCampaign", () => Campaign("hardCampaign", Difficulty.Hard, 2));
	}

	// Layout in world units; the camera projects 50 px a unit around its x and y.
	static readonly Vector3 cameraStart = new Vector3(0, 0, -10);
	static readonly Vector3 cameraBoss = new Vector3(0, 1, -7);
	static readonly Vector3 bossStart = new Vector3(0, -10, 2);
	static readonly Vector3 bossEnd = new Vector3(0, 2, 2);

	#region Helpers
	static Texture2D Tex(string name, int w, int h) {
		return new Texture2D(w, h) { name = name };
	}

	static Texture2D[] Texs(string name, int count, int w, int h) {
		return Enumerable.Range(0, count).Select(i => Tex(name + i, w, h)).ToArray();
	}

	static AudioClip Clip(string name) {
		return new AudioClip { name = name };
	}

	static GameObject Obj(string name, GameObject parent = null, Vector3 position = default(Vector3)) {
		GameObject go = new GameObject(name);
		go.transform.position = position;
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	static T Add<T>(string name, GameObject parent = null, Vector3 position = default(Vector3)) where T : Component, new() {
		return Obj(name, parent, position).AddComponent<T>();
	}

	/// <summary>An AudioSource on its own object, with its clip named after the object.</summary>
	static AudioSource Source(string name, bool loop = false) {
		AudioSource source = Add<AudioSource>(name);
		source.clip = Clip(name);
		source.loop = loop;
		return source;
	}

	static Animation Anim(GameObject go, params string[] clips) {
		Animation anim = go.AddComponent<Animation>();
		foreach (string clip in clips) anim.AddClip(new AnimationClip { name = clip }, clip);
		return anim;
	}

	static GameObject Emitter(string name, GameObject parent, float minSize) {
		GameObject go = Obj(name, parent, parent.transform.position);
		go.AddComponent<ParticleEmitter>().minSize = minSize;
		return go;
	}

	/// <summary>An object with one component, taken out of the scene: only its Instantiate'd copies join.</summary>
	static GameObject Prefab<T>(string name, System.Action<T> fill = null) where T : Component, new() {
		T c = Add<T>(name);
		if (fill != null) fill(c);
		return Host.Prefab(c.gameObject);
	}

	static void Sounds() {
		SoundHandler s = Add<SoundHandler>("SoundHandler");
		s.gameObject.AddComponent<AudioSource>();
		s.rightKey = Clip("rightKey");
		s.wrongKey = Clip("wrongKey");
		s.rightWord = Clip("rightWord");
		s.bossAttack = new[] { Clip("bossAttack0"), Clip("bossAttack1"), Clip("bossAttack2") };
	}
	#endregion

	#region Levels
	static void Splash() {
		GameLoader loader = Add<GameLoader>("GameLoader");
		loader.meatgrinderlogo = Tex("meatgrinderlogo", 512, 512);
		loader.levelToLoad = "mainmenu";

		// GameHelper and ScoreKeeper keep themselves across levels, so they live only here.
		GameHelper h = Add<GameHelper>("GameHelper");
		h.timeStyle = new GUIStyle();
		h.scoreStyle = new GUIStyle();
		h.targetStyle = new GUIStyle();
		h.typingStyle = new GUIStyle();
		h.textStyle = new GUIStyle();
		h.twoLineTarget = new GUIStyle();
		h.scrollerStyle = new GUIStyle();
		h.nameDisplayStyle = new GUIStyle();
		Add<ScoreKeeper>("ScoreKeeper");
	}

	static void MainMenu() {
		Sounds();
		mainmenu m = Add<mainmenu>("mainmenu");
		m.bottomBar = Tex("bottomBar", 1024, 64);
		m.meatgrinderRoller = Tex("meatgrinderRoller", 128, 128);
		m.slideBG = Tex("slideBG", 1024, 768);
		m.topBar = Tex("topBar", 1024, 80);
		m.menuOptions = Texs("menuOptions", 5, 512, 256);
		m.difficulty = Texs("difficulty", 3, 512, 256);
		m.info = Tex("info", 1024, 768);
		m.getToDaWebsite = Tex("getToDaWebsite", 1024, 768);
		m.JohnnyNicePainter = Tex("JohnnyNicePainter", 256, 256);
		m.endlessLevel = "endlessDemo";
		m.normalLevel = "normalCampaign";
	}

	static void EndlessDemo() {
		Round<EndlessGameHandler>("endlessDemo");
	}

	/// <summary>
	/// Three rounds and the boss: the handler sits on "GameStarter", which receives the "SkipToBoss" broadcast.
	/// </summary>
	static void Campaign(string level, Difficulty difficulty, int bossId) {
		NormalGameHandler h = Round<NormalGameHandler>(level);
		h.vaikeustaso = difficulty;
		h.kierroksenPituus = 20;

		BossCamera cam = GameObject.Find("Main Camera").AddComponent<BossCamera>();
		cam.cameraMoveTarget = Obj("cameraMoveTarget", null, cameraBoss);
		cam.cameraLookTarget = Obj("cameraLookTarget", null, bossEnd);

		h.boss = Boss(bossId, h);
	}
	#endregion

	#region Shared builders
	/// <summary>
	/// What endlessDemo and the campaigns share: camera, sounds, the tables and gauge boxes with their props, the
	/// countdown on "GameStarter" (which also carries the round's handler), the big screen and the banner.
	/// </summary>
	static T Round<T>(string level) where T : EndlessGameHandler, new() {
		Obj("Main Camera", null, cameraStart).AddComponent<Camera>();
		Sounds();
		Add<CentralJonneAnimations>("tables").clips = new[] { "jonne_idle", "jonne_es1", "jonne_es2", "jonne_es3", "jonne_es4" }
			.Select(n => new AnimationClip { name = n }).ToArray();
		for (int i = 0; i < 4; i++) GaugeBox(i, new Vector3(-6 + 4 * i, 2, 0));

		ScreenPlayer screen = Add<ScreenPlayer>("bigScreen", null, new Vector3(0, 5, 5));
		screen.frames = Texs("frames", 4, 256, 192);
		screen.frameTime = 0.25f;
		screen.gameObject.AddComponent<Renderer>().material.mainTexture = screen.frames[0];

		Add<Bannerer>("banner", null, new Vector3(0, 6.5f, 5)).gameObject.AddComponent<Renderer>().material.mainTexture =
			Tex("banner", 512, 64);

		GameStarter s = Add<GameStarter>("GameStarter");
		s.gameObject.AddComponent<AudioSource>();
		s.levelName = level;
		s.roundStartSnd = Clip("roundStartSnd");
		s.firstRound = Clip("firstRound");
		s.secondRound = Clip("secondRound");
		s.thirdRound = Clip("thirdRound");
		s.gameOverSound = Clip("gameOverSound");
		s.bgMusic = Source("bgMusic", true);
		s.tres = Tex("tres", 256, 256);
		s.dos = Tex("dos", 256, 256);
		s.unos = Tex("unos", 256, 256);
		s.goGraphic = Tex("goGraphic", 256, 256);
		s.bigScreen = screen.gameObject;
		s.gameHandler = s.gameObject;

		T h = s.gameObject.AddComponent<T>();
		h.gameStarter = s.gameObject;
		h.floatPrefab = Prefab<ScoreHover>("floatPrefab");
		h.aktivointienVali = 5;
		h.vaikeustaso = Difficulty.Easy;
		h.vMax = 100;
		h.vKerroin = 5;
		h.timeBox = Tex("timeBox", 128, 64);
		h.gameOver = Tex("gameOver", 512, 128);
		h.vGrafiikka = Texs("vGrafiikka", 10, 36, 178);
		h.vCurve = Tex("vCurve", 128, 64);
		h.JohnnyNicePainter = Tex("JohnnyNicePainter", 256, 256);
		h.combo1x = Tex("combo1x", 128, 80);
		h.combo2x = Tex("combo2x", 128, 90);
		h.combo3x = Tex("combo3x", 128, 100);
		h.combo4x = Tex("combo4x", 128, 113);
		h.guagemolina = Source("guagemolina", true);
		h.right = Clip("right");
		h.wordRight = Clip("wordRight");
		h.pointGet = Clip("pointGet");
		h.wrong = Clip("wrong");
		return h;
	}

	/// <summary>A gauge box tagged "guagebox" with its props: a jonne, a strobe and an insomnia sign.</summary>
	static void GaugeBox(int i, Vector3 position) {
		GameObject box = Obj("guagebox" + i, null, position);
		box.tag = "guagebox";
		box.AddComponent<GuageBox>();

		JonneAnimator jonne = Add<JonneAnimator>("jonne", box, position);
		jonne.meshAnim = Anim(Obj("jonne_mesh", jonne.gameObject, position));   // clips come from "tables"
		jonne.screenLight = Add<Light>("screenLight", jonne.gameObject, position);

		Strobe strobe = Add<Strobe>("strobe", box, position);
		Anim(strobe.gameObject, "spin");
		strobe.lights = new[] { Add<Light>("strobeLight0", strobe.gameObject, position), Add<Light>("strobeLight1", strobe.gameObject, position) };

		Insomnia sign = Add<Insomnia>("insomnia", box, position);
		sign.unlit = Obj("unlit", sign.gameObject, position);
		sign.lit = Obj("lit", sign.gameObject, position);
	}

	/// <summary>
	/// The boss for an id (0 duck, 1 satan, 2 nyar): its visuals, BossIntro and BossFightHandler on one object that
	/// starts below at its start point; the attack targets and the projectile spawner near its end point.
	/// </summary>
	static GameObject Boss(int id, EndlessGameHandler h) {
		GameObject boss = Obj("boss", null, bossStart);
		switch (id) {
			case 0:
				boss.AddComponent<DuckVisuals>();
				Anim(boss, "duck_idle", "duck_attack");
				break;
			case 1:
				SatanVisuals satan = boss.AddComponent<SatanVisuals>();
				Anim(Obj("satan_mesh", boss, bossStart), "idle", "throw", "rise", "die");
				satan.riseParticle = Emitter("riseParticle", boss, 5);
				satan.castParticle = Emitter("castParticle", boss, 2);
				break;
			case 2:
				NyarVisuals nyar = boss.AddComponent<NyarVisuals>();
				nyar.meshAnim = Anim(Obj("nyar_mesh", boss, bossStart), "nyar_idle", "nyar_attack", "rise", "die");
				nyar.castParticle = Emitter("castParticle", boss, 2);
				break;
		}

		BossIntro intro = boss.AddComponent<BossIntro>();
		intro.startPoint = Obj("bossStartPoint", null, bossStart);
		intro.endPoint = Obj("bossEndPoint", null, bossEnd);
		intro.bossInc = Tex("bossInc", 512, 128);
		intro.bossScroll = Tex("bossScroll", 1024, 768);
		intro.incidental = Source("incidental");
		intro.bossFightBG = Source("bossFightBG", true);
		intro.bossSiren = Clip("bossSiren");
		intro.bossSpawnSound = Clip("bossSpawnSound");
		intro.gameOverSound = Clip("gameOverSound");
		intro.bossDeathSound = Clip("bossDeathSound");
		intro.bossBonus = 1000;
		intro.movementSpeed = 1;
		intro.leavingSpeed = 1;
		intro.delayBeforeMove = 2;
		intro.justStandThereOK = 1;

		for (int i = 0; i < 3; i++) Obj("AttackTarget" + i, null, new Vector3(-3 + 3 * i, -2, -2)).tag = "AttackTarget";

		ProjectileSpawner spawner = Add<ProjectileSpawner>("ProjectileSpawner", null, bossEnd + new Vector3(0, -0.5f, 0));
		spawner.projectile = Prefab<Ammus>("projectile", a => a.speed = 1.5f);
		spawner.boss = boss;

		BossFightHandler fight = boss.AddComponent<BossFightHandler>();
		fight.projectileSpawner = spawner.gameObject;
		fight.combo1x = h.combo1x;
		fight.combo2x = h.combo2x;
		fight.combo3x = h.combo3x;
		fight.combo4x = h.combo4x;
		fight.punainenSydan = Tex("punainenSydan", 20, 20);
		fight.harmaaSydan = Tex("harmaaSydan", 20, 20);
		fight.attackNow = Tex("attackNow", 256, 64);
		fight.hyokkaysvali = 4;
		fight.vulnerablevali = 6;
		fight.playerHitPoints = 5;
		fight.bossHitPoints = 3;
		fight.peliKamera = GameObject.Find("Main Camera").GetComponent<Camera>();
		return boss;
	}
	#endregion
}
