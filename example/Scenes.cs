// The host's part of the scenes: for each scene that the scripts load, a builder makes the objects that
// the scripts look up, adds the scripts of src/ to them and sets what the inspector would set.
// Art is a blank placeholder: a box for a collider or a renderer, an empty texture, a clip with no frames.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Keeps no state between builds: each builder makes fresh objects on every call, and each Clip,
/// Tex or MeshOf call makes a new placeholder, so two builds of a scene share nothing.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The key under which Register stores Boot, and the name of the scene built first.
	/// </summary>
	public const string First = "boot";

	/// <summary>
	/// Only these four names get a builder. Each entry stores the method itself, not its result, so
	/// nothing is built while registering.
	/// </summary>
	public static void Register()
	{
		Host.scenes[First] = Boot;
		Host.scenes["storyboard"] = Storyboard;
		Host.scenes["test"] = Test;
		Host.scenes["TutorialScene"] = Tutorial;
	}

	// ---------------------------------------------------------------- helpers

	static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, string tag = null, int layer = 0, bool active = true)
	{
		// The parent is set before the local position, so x and y are relative to the parent, or
		// world coordinates when parent is null. Activation is set last here, but before any
		// caller adds components to the returned object.
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		// A null tag leaves the new object's default tag untouched.
		if (tag != null) go.tag = tag;
		go.layer = layer;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Returns the new component so callers can set its fields in the same expression.
	/// </summary>
	static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

	/// <summary>
	/// The box is w by h with depth 1, its centre raised by cy. With cy = h / 2 the box stands on
	/// the origin: height 6 gives a centre at 3, spanning 0 to 6.
	/// </summary>
	static Collider Box(GameObject go, float w, float h, bool trigger, float cy = 0)
	{
		Collider c = Add<Collider>(go);
		c.size = new Vector3(w, h, 1);
		c.center = new Vector3(0, cy, 0);
		c.isTrigger = trigger;
		return c;
	}

	/// <summary>
	/// Unlike Controller, the renderer gets no offset, so it is centred on the object's origin.
	/// </summary>
	static Renderer Rend(GameObject go, float w, float h)
	{
		Renderer r = Add<Renderer>(go);
		r.size = new Vector3(w, h, 1);
		return r;
	}

	/// <summary>
	/// The centre at h / 2 puts the bottom of the body on the origin. The player at y 0.5 with h 8
	/// spans 0.5 to 8.5, just above ground whose top is at 0.
	/// </summary>
	static CharacterController Controller(GameObject go, float w, float h)
	{
		CharacterController c = Add<CharacterController>(go);
		c.size = new Vector3(w, h, 1);
		c.center = new Vector3(0, h / 2, 0);
		return c;
	}

	/// <summary>
	/// Every named clip gets length 1 as a default, which Events or a direct set may later replace.
	/// With no clip names, as in Flash, only the component is added.
	/// </summary>
	static Animation Anim(GameObject go, params string[] clips)
	{
		Animation a = Add<Animation>(go);
		foreach (string clip in clips) a[clip].length = 1;
		return a;
	}

	static void Events(Animation a, string clip, float length, params object[] timeAndName)
	{
		// timeAndName alternates a time and a function name, read two at a time: (0.1f,
		// "StopPlayer", 0.2f, "ReduceSpeed") adds events at 0.1 and 0.2. The count must be even,
		// or the name read at i + 1 runs past the end. Convert.ToSingle accepts any boxed numeric
		// type for the times.
		a[clip].length = length;
		for (int i = 0; i < timeAndName.Length; i += 2)
			a[clip].events.Add(new KeyValuePair<float, string>(Convert.ToSingle(timeAndName[i]), (string)timeAndName[i + 1]));
	}

	static UILabel Label(Transform parent, string name, string text = "")
	{
		// The label gets its own child object named name, so callers reach that object through
		// .gameObject.
		UILabel l = Add<UILabel>(Obj(name, parent));
		l.text = text;
		return l;
	}

	static UISprite Sprite(Transform parent, string name, string sprite = "", bool active = true)
	{
		// active applies only to the new child; Hint passes false so its finger sprite starts
		// hidden.
		UISprite s = Add<UISprite>(Obj(name, parent, active: active));
		s.spriteName = sprite;
		return s;
	}

	/// <summary>A button whose click sends handler to target; its "Background" child is a sliced sprite.</summary>
	static GameObject Button(Transform parent, string name, GameObject target, string handler, string sprite = "")
	{
		// The message component sits on the button and the sprite name on its Background child.
		// handler is stored as a plain string, so renaming the target's method does not update it.
		GameObject b = Obj(name, parent);
		UIButtonMessage m = Add<UIButtonMessage>(b);
		m.target = target;
		m.functionName = handler;
		Add<UISlicedSprite>(Obj("Background", b.transform)).spriteName = sprite;
		return b;
	}

	/// <summary>
	/// Each call makes a new instance even for a name already used, so the two MeshOf("barricade")
	/// calls in Enemies give distinct meshes.
	/// </summary>
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }
	static Texture Tex(string name) { return new Texture { name = name }; }
	static Mesh MeshOf(string name) { return new Mesh { name = name }; }

	// ---------------------------------------------------------------- the first scene

	static void Boot()
	{
		GameObject ui = Obj("UI Root");
		GameObject handle = Obj("WelderexHandle", ui.transform);
		WelderexHandle script = Add<WelderexHandle>(handle);
		// The label is a sibling of the handle under UI Root, not its child, and is hidden at
		// once; the handle's script holds the only reference to it.
		script.internetOffLabel = Label(ui.transform, "InternetOffLabel", "No internet connection").gameObject;
		script.internetOffLabel.SetActive(false);
	}

	// ---------------------------------------------------------------- "storyboard"

	static void Storyboard()
	{
		GameObject ui = Obj("UI Root");
		// The four images become children of the Intro object that carries FadeInOut and are also
		// handed to its four fields in order.
		FadeInOut fade = Add<FadeInOut>(Obj("Intro", ui.transform));
		GameObject[] images = new GameObject[4];
		string[] names = { "Image_One", "Image_Two", "Image_Three", "Image_Four" };
		for (int i = 0; i < 4; i++)
		{
			UITexture t = Add<UITexture>(Obj(names[i], fade.transform));
			t.mainTexture = Tex(names[i]);
			// The first image fades in; the others start shown and fade out in turn.
			t.color = new Color(1, 1, 1, i == 0 ? 0 : 1);
			images[i] = t.gameObject;
		}
		fade.Image_One = images[0]; fade.Image_Two = images[1]; fade.Image_Three = images[2]; fade.Image_Four = images[3];

		GameObject store = Obj("WelderexStore");
		Add<WelderexStore>(store);
		Add<PlayerOnlineInformation>(store);

		Add<BoardScript>(Obj("BoardManager"));
	}

	// ---------------------------------------------------------------- "TutorialScene"

	static void Tutorial()
	{
		// A smaller world than Test: GameState alone on GameManager, one long ground, and trigger
		// zones instead of track pieces.
		Add<GameState>(Obj("GameManager"));

		GameObject cam = CameraRig(out GameObject main);
		Obj("God_Rays01", main.transform);
		Obj("God_Rays02", main.transform);

		GameObject player = PlayerBody("PlayerTutorialGB", out GameObject astroboy, out GameObject magnet);
		PlayerTutorailScript tutorial = Add<PlayerTutorailScript>(player);
		tutorial.magnetInHand = magnet;
		Add<CamFollowScriptTutorail>(cam).target = player.transform;

		GameObject ui = Obj("UI Root");
		// Each hint starts inactive; the tutorial script holds the only references to the four of
		// them.
		tutorial.leftSideTutorialScreen = Hint(ui.transform, "LeftSideTutorialScreen", "Tap the left side to roll");
		tutorial.rightSideTutorialScreen = Hint(ui.transform, "RightSideTutorialScreen", "Tap the right side to jump");
		tutorial.arrow = Hint(ui.transform, "Arrow", "Jump on the enemy");
		tutorial.flyingLukaTxtScreen = Hint(ui.transform, "FlyingLukaTextScreen", "Roll under the flying enemy");

		// Centre x -300 and width 720 span x 60 to -660; centre y -2 and height 4 put its top at y
		// 0, just under the player at 0.5.
		GameObject ground = Obj("Ground", null, -300, -2, "plat");
		Box(ground, 720, 4, false);
		Rend(ground, 720, 4);

		// zones and at are parallel arrays of equal length. Zone i is a 2 by 10 trigger at x
		// at[i], y 5, covering y 0 to 10 and tagged with its name, e.g. FlyLukaTriger at x -60.
		// The positions fall with each entry, toward -x, where the ground extends.
		string[] zones = { "FlyLukaTriger", "BarrigadeSmall", "BericadeTut", "JumpDisable", "JumpEnable", "FrontLukaTut", "FlylukaTut", "MainScene" };
		float[] at = { -60, -110, -150, -200, -230, -260, -400, -560 };
		for (int i = 0; i < zones.Length; i++) Box(Obj(zones[i] + "Zone", null, at[i], 5, zones[i]), 2, 10, true);

		GameObject enemy = Obj("FrontLukaTutorial", null, -340, 0.5f, layer: 22);
		Add<FrontLukaObstTuTorial>(enemy);
		Controller(enemy, 4, 6);
		Rend(enemy, 4, 6);
		GameObject lukaAnim = Obj("Luka_anim", enemy.transform);
		Anim(lukaAnim, "LukaHit", "death", "walk");
		// Above spans y 6 to 8, directly on top of the 6-tall body; the enemies built in Enemies
		// put theirs at y 9.
		Box(Obj("Above", lukaAnim.transform, 0, 7, "AboveTag", 22), 6, 2, true);
	}

	/// <summary>"MyCam", the rig that follows the player, holding the main camera.</summary>
	static GameObject CameraRig(out GameObject main)
	{
		// The rig sits at y 6; callers add further children to the main camera returned through
		// the out parameter.
		GameObject cam = Obj("MyCam", null, 0, 6);
		main = Obj("Main Camera", cam.transform);
		main.tag = "MainCamera";
		Add<Camera>(main);
		Add<AudioSource>(main);
		Anim(main, "CamShake");
		return cam;
	}

	/// <summary>The player's body as both scenes have it: its box, sprites, trail, magnet and animated mesh.</summary>
	static GameObject PlayerBody(string name, out GameObject astroboy, out GameObject magnet)
	{
		// The body's own Renderer is disabled, so of the 4 by 8 body only the polySurface1 mesh
		// under astroboy draws.
		GameObject player = Obj(name, null, 0, 0.5f, layer: 11);
		Controller(player, 4, 8);
		Add<PackedSprite>(player);
		Rend(player, 4, 8).enabled = false;
		// These effect children start inactive, while RollTrailRender and astroboy start active.
		Add<JumpPuffScript>(Obj("JumpPuf", player.transform, active: false));
		Add<PackedSprite>(Obj("Tornado", player.transform, active: false));
		Obj("RollTrailRender", player.transform);
		magnet = Obj("MagnetInHand", player.transform, active: false);
		astroboy = Obj("astroboy", player.transform);
		PlayerAnimations(astroboy);
		// Player looks this child up by the name polySurface1, so renaming it here breaks that
		// lookup.
		Rend(Obj("polySurface1", astroboy.transform, tag: "PlayerMeshTag"), 4, 8);
		return player;
	}

	static GameObject Hint(Transform parent, string name, string text)
	{
		// Only the container starts inactive and its label is active, so showing the container
		// shows the text while the finger sprite stays hidden until it is turned on itself.
		GameObject hint = Obj(name, parent, active: false);
		Label(hint.transform, "Text", text);
		Sprite(hint.transform, "Sprite (finger_01)", "finger_01", false);
		return hint;
	}

	/// <summary>The player's clips; the hit clips send PlayerEventScript's methods at their times.</summary>
	static Animation PlayerAnimations(GameObject astroboy)
	{
		// These 11 clips get the default length 1 and no events; the four hit and get-up clips are
		// not in this list, and Events sets their lengths directly.
		Animation a = Anim(astroboy, "run", "IdleFootWorkRefine", "kidRunNew", "RunMeg", "jump", "jumpRol", "Roll", "antis", "hit", "IdleBreath", "idleJog");
		// Both hit clips last 1.0 and send StopPlayer at 0.1 and ReduceSpeed at 0.2, then a
		// different get-up call at 0.9; both get-up clips send ResumeSpeed at 0.5 of 0.6.
		Events(a, "KidNewHitRoll", 1.0f, 0.1f, "StopPlayer", 0.2f, "ReduceSpeed", 0.9f, "KIDGETUP");
		Events(a, "KidHitNewBaricade1", 1.0f, 0.1f, "StopPlayer", 0.2f, "ReduceSpeed", 0.9f, "KIDGETUP2");
		Events(a, "KidGetUp", 0.6f, 0.5f, "ResumeSpeed");
		Events(a, "KidGetUp1", 0.6f, 0.5f, "ResumeSpeed");
		return a;
	}

	// ---------------------------------------------------------------- "test"

	// Each track piece: where its ground begins (its +x end, top) in its own space, and where its
	// SpawnTerrainScript sits, so that the piece that SpawnTerrainScript places next joins its end.
	static readonly string[] PieceNames = { "LargeMeargeWithSpaceGo", "SlopeWithLargeNewGo", "SlopeWithLargeNewInverseGo", "LargeMeargeGo" };
	/// <summary>
	/// Index i in PieceNames, PieceEntry and PieceSpawner is the same piece. Piece reads all three
	/// by index, so the three arrays must keep the same length, four.
	/// </summary>
	static readonly Vector2[] PieceEntry = { new Vector2(0, 36), new Vector2(0, -11), new Vector2(-12, -11), new Vector2(0, 53) };
	static readonly Vector2[] PieceSpawner = { new Vector2(-100, 47), new Vector2(-100, 0), new Vector2(-117, -51), new Vector2(-169, 24) };
	/// <summary>
	/// Every piece has this length whatever its index, so each exit end lies at entry.x - 120.
	/// </summary>
	const float PieceLength = 120;

	static void Test()
	{
		// The WelderexManagement and GameManager objects come first: their Start reads what they hold.
		GameObject welderex = Obj("WelderexManagement");
		// The three scripts are kept in locals because Hud later hands them their panels, labels
		// and rows.
		StoreManagement store = Add<StoreManagement>(welderex);
		FacebookManagement facebook = Add<FacebookManagement>(welderex);
		Highscore highscore = Add<Highscore>(welderex);
		store.highScoreManagement = highscore;

		GameObject manager = Obj("GameManager");
		GameState state = Add<GameState>(manager);
		ScoreManager score = Add<ScoreManager>(manager);
		PowerUpManager powers = Add<PowerUpManager>(manager);
		AllArrayHolderScript arrays = Add<AllArrayHolderScript>(manager);
		ObstacleEntryScript obstacles = Add<ObstacleEntryScript>(manager);
		Add<IgnoreCollisionScript>(manager);
		powers.TerrainGap = 0;
		powers.CoinTexture = new[] { Tex("coin_gold"), Tex("coin"), Tex("coin_red") };
		powers.boostTexture = Tex("kid_boost");
		powers.DubleJumpTexture = Tex("kid_doublejump");

		// Camera rig, with the background, god rays, audio and the die point.
		GameObject cam = CameraRig(out GameObject main);
		// Each ray gets both clips, a GodRayScript and a RayRotationScript; the scripts reach the
		// camera follow as GodrayScriptReff and GodrayScriptReff2 in index order.
		GodRayScript[] rays = new GodRayScript[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject ray = Obj("God_Rays0" + (i + 1), main.transform);
			Anim(ray, "1fstGodRayAnim", "2NdAnim");
			rays[i] = Add<GodRayScript>(ray);
			Add<RayRotationScript>(ray);
		}
		GameObject audioManager = Obj("AudioManager", main.transform);
		Add<AudioSource>(audioManager);
		// Select keeps the name order, so MyAudioClip holds coin at 0 through jump at 6; inserting
		// a name shifts every later index.
		Add<AudiomanagerScript>(audioManager).MyAudioClip = new[] { "coin", "collision", "power", "hit", "gameover", "unused", "jump" }.Select(Clip).ToArray();
		// Both points are children of the main camera and move with it: DiePoint 40 below,
		// CamStart 50 along +x.
		Obj("DiePoint", main.transform, 0, -40);
		Obj("CamStart", main.transform, 50, 0);
		// Background runs before the follow script is wired because its two returned scripts
		// become BgfirstReff and BgfirstReff2.
		BG_anim_Script[] backgrounds = Background(cam);
		SkyBG sky = Add<SkyBG>(Obj("Sky", cam.transform));
		Rend(sky.gameObject, 200, 100);
		sky.SkyBg = new[] { Tex("sky_night"), Tex("sky_day") };

		GameObject board = Obj("ScoreBoard", null, 0, 20);
		Add<TextMesh>(Obj("HighScoreLabel", board.transform));

		// The root is what the camera follows; astroboy goes through Hud to the click manager as
		// MyPlayer.
		GameObject player = Player(out PlayerScript playerScript, out GameObject astroboy);
		CamFollowScript follow = Add<CamFollowScript>(cam);
		follow.target = player.transform;
		follow.BgfirstReff = backgrounds[0]; follow.BgfirstReff2 = backgrounds[1];
		follow.GodrayScriptReff = rays[0]; follow.GodrayScriptReff2 = rays[1];

		GameObject effects = Obj("Effects");
		// Each flash's particles hide their holder when their clip ends. With every upgrade at 7 and
		// the magnet and the boost kept on, runs showed at most 25 coin and 3 power flashes at once.
		for (int i = 0; i < 25; i++) Flash(Obj("CoinFlash" + i, effects.transform, tag: "FlashFX"), "Flash", 0.2f);
		// Five power-flash holders cover the three seen at once. FXPowerAnim lands on the
		// Particles child that Flash returns, not on the holder.
		for (int i = 0; i < 5; i++) Add<FXPowerAnim>(Flash(Obj("PowerFlash" + i, effects.transform, tag: "PowerFlashFX"), "Powerup", 0.45f).gameObject);
		// One inactive HitParticles object is shared by every obstacle that Enemies builds.
		GameObject hitEffect = Obj("HitParticles", effects.transform, active: false);

		arrays.Patrns = CoinPatterns();
		arrays.PowerUp = PowerUps();
		// An empty array, not null, so a loop over AllObstacle finds no items.
		arrays.AllObstacle = new GameObject[0];
		obstacles.enemyPool = Enemies(hitEffect);
		arrays.TerrainPat = new GameObject[4];
		for (int i = 0; i < 4; i++) arrays.TerrainPat[i] = Piece(i, arrays.Patrns);
		// The run begins on the first piece, its ground at y 0 from x 60 to -60.
		arrays.TerrainPat[0].transform.position = new Vector3(60, -PieceEntry[0].y, 0);
		arrays.TerrainPat[0].SetActive(true);

		// Hud runs last, once every manager, the player and the camera exist.
		Hud(state, score, powers, store, facebook, highscore, playerScript, astroboy);
		score.alexMovementScript = playerScript;
	}

	static Animation Flash(GameObject holder, string clipName, float length)
	{
		Animation clip = Anim(Obj("Particles", holder.transform));
		// The event fires at the clip's own end: length 0.2 gives Destroy at 0.2. The clip becomes
		// the Particles child's default, and Flash returns that child's Animation, not the
		// holder's.
		Events(clip, clipName, length, length, "Destroy");
		clip.clip = clipName;
		Add<ParticleDestruct>(clip.gameObject);
		return clip;
	}

	static BG_anim_Script[] Background(GameObject cam)
	{
		GameObject layers = Obj("BGLayers", cam.transform);
		var moving = new Transform[4];
		string[] names = { "bg", "bgWinter1", "bg2", "bgWinter2" };
		for (int i = 0; i < 4; i++)
		{
			// All four layers start at x 150; only bg and bg2 draw, because the Winter layers'
			// renderers are disabled.
			GameObject layer = Obj(names[i], layers.transform, 150);
			Rend(layer, 100, 60).enabled = !names[i].Contains("Winter");
			moving[i] = layer.transform;
		}
		Add<BgTextureChanger>(moving[0].gameObject);
		Add<BgTextureChangerNew>(moving[1].gameObject);
		Obj("lightParticle", cam.transform);
		Obj("SnowParticle", cam.transform, active: false);

		var scripts = new BG_anim_Script[2];
		string[] clips = { "Jungle_Layer_01_movement", "Jungle_Layer_02_movement" };
		for (int i = 0; i < 2; i++)
		{
			GameObject holder = Obj("BG" + (i + 1), cam.transform);
			// Both holders play both clips looping for 4 seconds, clip c on layer c.
			Animation a = Anim(holder, clips);
			for (int c = 0; c < 2; c++)
			{
				AnimationState clip = a[clips[c]];
				clip.length = 4;
				clip.wrapMode = WrapMode.Loop;
				clip.layer = c;
				// The first holder's clips scroll the layers from right to left across the view, again and again.
				Transform[] pair = { moving[2 * c], moving[2 * c + 1] };
				// At time t the x is 150 - 300 * t / 4: 150 at t 0, 0 at t 2, -150 at t 4, then
				// the loop starts again at 150. Clip 0 moves bg and bgWinter1, clip 1 moves bg2
				// and bgWinter2; pair is declared inside the loop, so each lambda keeps its own
				// two layers.
				if (i == 0) clip.sample = t => { foreach (Transform l in pair) l.localPosition = new Vector3(150 - 300 * t / 4, 0, 0); };
				a.Play(clips[c]);
			}
			scripts[i] = Add<BG_anim_Script>(holder);
		}
		return scripts;
	}

	static GameObject Player(out PlayerScript script, out GameObject astroboy)
	{
		GameObject player = PlayerBody("PlayerGB", out astroboy, out GameObject magnet);
		// The tag and the two extra sprites set this body apart from the tutorial's, which shares
		// PlayerBody.
		player.tag = "MyPlayer";
		script = Add<PlayerScript>(player);
		script.magnetInHand = magnet;
		foreach (string sprite in new[] { "BoostRoll", "KidDubleJumpRoll" })
			Add<PackedSprite>(Obj(sprite, player.transform, active: false));
		GameObject collector = Obj("CoinCollector", player.transform);
		// The collector box, 6 by 10 around y 4, spans y -1 to 9; the detector below uses the same
		// centre but is 60 by 40, spanning y -16 to 24.
		Box(collector, 6, 10, true, 4);
		CoinRot coinRot = Add<CoinRot>(collector);
		coinRot.MyPlayer = player;
		Box(Obj("CoinDetector", player.transform, tag: "CoinDetector"), 60, 40, true, 4);
		// PlayerEventScript goes on astroboy, the object whose Animation holds the hit clips'
		// events.
		Add<PlayerEventScript>(astroboy);
		GameObject mesh = astroboy.transform.FindChild("polySurface1").gameObject;
		Add<PlayerTextureChanger>(mesh).PlayerTextures = new[] { Tex("kid_eyes_open"), Tex("kid_eyes_shut") };
		return player;
	}

	/// <summary>Coin patterns of five coins in a row; 6 and 7 sit lower, where SpawnTerrainScript lifts them.</summary>
	static GameObject[] CoinPatterns()
	{
		GameObject holder = Obj("CoinPatterns");
		var patterns = new GameObject[12];
		for (int p = 0; p < patterns.Length; p++)
		{
			// Only patterns 6 and 7 are moved: 6 down 36, 7 down 53 and 15 along -x; the other ten
			// sit at 0. None of the twelve gets CoinPatternScrpt, unlike the rows inside pieces.
			float dy = p == 6 ? -36 : p == 7 ? -53 : 0;
			float dx = p == 7 ? -15 : 0;
			patterns[p] = CoinRow(holder.transform, "Pattern" + p, dx, dy, false);
		}
		return patterns;
	}

	static GameObject CoinRow(Transform parent, string name, float dx, float dy, bool restoresPlace)
	{
		// Layout from dx: CoinEntry at dx + 4, five coins at dx, dx - 5, ... dx - 20, and CoinExit
		// at dx - 26. With dx -40 the coins run from -40 to -60. The row starts inactive.
		GameObject pattern = Obj(name, parent, active: false);
		if (restoresPlace) Add<CoinPatternScrpt>(pattern);
		Rend(Obj("CoinEntry", pattern.transform, dx + 4, dy), 2, 2).gameObject.AddComponent<CoinEntry>();
		for (int c = 0; c < 5; c++)
		{
			GameObject coin = Obj("Coin" + c, pattern.transform, dx - 5 * c, dy, "Coins");
			Box(coin, 2, 2, true);
			Rend(coin, 2, 2);
			Add<CoinMovementScript>(coin);
		}
		Rend(Obj("CoinExit", pattern.transform, dx - 26, dy), 2, 2).gameObject.AddComponent<CoinExit>();
		return pattern;
	}

	static GameObject[] PowerUps()
	{
		GameObject holder = Obj("PowerUps");
		// Thirteen name and tag pairs, each a separate object: magnet and CoinDubler three times
		// each, DisDubler and jumboCoin twice, the rest once. Select keeps this order in the
		// returned array.
		string[][] kinds = {
			new[] { "PowerUp_Magnet", "magnet" }, new[] { "PowerUp_Shild", "invinci" }, new[] { "PowerUp_CoinDubler", "CoinDubler" },
			new[] { "PowerUp_DisDubler", "DisDubler" }, new[] { "CoinBag", "jumboCoin" }, new[] { "PowerUp_Boost", "BoostPowerUp" },
			new[] { "PowerUp_DubleJump", "dublejumpPowerTag" }, new[] { "PowerUp_Magnet", "magnet" }, new[] { "PowerUp_CoinDubler", "CoinDubler" },
			new[] { "PowerUp_DisDubler", "DisDubler" }, new[] { "CoinBag", "jumboCoin" }, new[] { "PowerUp_Magnet", "magnet" },
			new[] { "PowerUp_CoinDubler", "CoinDubler" } };
		return kinds.Select(k =>
		{
			GameObject power = Obj(k[0], holder.transform, tag: k[1], active: false);
			Box(power, 4, 4, true);
			Rend(power, 4, 4);
			// Only the two CoinBag entries, tagged jumboCoin, get the rotation script.
			if (k[1] == "jumboCoin") Add<JamboCoinRotationWScript>(power);
			return power;
		}).ToArray();
	}

	static GameObject[] Enemies(GameObject hitEffect)
	{
		GameObject holder = Obj("Obstacles");

		// Both barricades use layer 10 and the stone uses 17; each mesh on a MeshFilter and each
		// broken mesh is its own instance.
		GameObject barricade = Obstacle(holder, "barricade_new", "CubeObstacle", 10, 6);
		Add<MeshFilter>(barricade).mesh = MeshOf("barricade");
		BarrigadeScript big = Add<BarrigadeScript>(barricade);
		big.barrigadeHit = MeshOf("barricade_broken");
		big.barrigadeHitParticleEffect = hitEffect;

		GameObject small = Obstacle(holder, "barricade_small", "BarrigadeSmall", 10, 4);
		Add<MeshFilter>(small).mesh = MeshOf("barricade_small");
		BarrigadeSmallScript smallScript = Add<BarrigadeSmallScript>(small);
		smallScript.barrigadeSmallHit = MeshOf("barricade_small_broken");
		smallScript.barrigadeSmallHitParticleEffect = hitEffect;

		GameObject stone = Obstacle(holder, "Obstacle_stoneEnd", "obstacle", 17, 5);
		Anim(stone, "hit");
		Rend(Obj("stone_mesh", stone.transform), 4, 5);
		ObstacleStoneScript stoneScript = Add<ObstacleStoneScript>(stone);
		stoneScript.stoneHitTexture = Tex("stone_cracked");
		stoneScript.stoneHitParticleEffect = hitEffect;

		foreach (GameObject o in new[] { barricade, small, stone })
		{
			// Each of the three obstacles gets all three originals, which are new instances,
			// distinct from the meshes on the MeshFilters.
			DeactivateEnemyScript d = Add<DeactivateEnemyScript>(o);
			d.barrigadeOriginalMesh = MeshOf("barricade");
			d.barrigadeSmallOriginalMesh = MeshOf("barricade_small");
			d.stoneOriginalTexture = Tex("stone");
		}

		// Each enemy and its boxes share one layer: front 22, back 26, fly 27.
		GameObject front = Obj("Luka_front", holder.transform, layer: 22, active: false);
		Add<FrontLukaObst>(front);
		Controller(front, 4, 6);
		GameObject frontAnim = Obj("Luka_anim", front.transform);
		Anim(frontAnim, "LukaHit", "death", "walk");
		// Cube spans y 0 to 6 on the 6-tall body; Above at y 9 spans 8 to 10, leaving a gap of 2
		// that the tutorial enemy does not have.
		Box(Obj("Cube", frontAnim.transform, tag: "LukaFront", layer: 22), 4, 6, true, 3);
		Box(Obj("Above", frontAnim.transform, 0, 9, "AboveTag", 22), 6, 2, true);
		DeactivatePoint(front);

		GameObject back = Obj("Luka_back", holder.transform, layer: 26, active: false);
		Add<LuckBack>(back);
		Controller(back, 4, 6);
		Anim(back, "LukaBackHitLB", "death", "walk")["death"].length = 1;
		Box(Obj("BackLukaAbove", back.transform, 0, 9, "BackLukaAbove", 26), 6, 2, true);
		Box(Obj("BackTrigger", back.transform, tag: "BackLukabackTrigr", layer: 26), 4, 6, true, 3);
		DeactivatePoint(back);

		GameObject fly = Obj("Luka_fly", holder.transform, layer: 27, active: false);
		FlyLukaObst flyScript = Add<FlyLukaObst>(fly);
		flyScript.DefaltTexture = Tex("luka_fly");
		flyScript.FlyTexture = Tex("luka_fly_attack");
		flyScript.LukaDeathTexture = Tex("luka_fly_dead");
		GameObject flying = Obj("Flying_Luka_new", fly.transform);
		Anim(flying, "IdleFLReNew", "death", "FlyLukaAttackNew");
		GameObject body = Obj("Katchy_mesh001", flying.transform);
		Rend(body, 4, 6);
		Box(Obj("LukaFly", body.transform, 0, 8, "LukaFly", 27), 4, 6, true);
		// FlyLukaAbove sits 12.5 above a Head object made inline on the body mesh; LukaFly sits 8
		// above the mesh.
		Box(Obj("FlyLukaAbove", Obj("Head", body.transform).transform, 0, 12.5f, "FlyLukaAbove", 27), 6, 2, true);
		DeactivatePoint(fly);

		// This order, barricade, small, stone, front, back, fly, is the order of enemyPool.
		return new[] { barricade, small, stone, front, back, fly };
	}

	/// <summary>An obstacle of the pool, 4 wide: a trigger box and a renderer standing on its origin.</summary>
	static GameObject Obstacle(GameObject holder, string name, string tag, int layer, float height)
	{
		// The tag and layer come from the caller; the obstacle starts inactive.
		GameObject o = Obj(name, holder.transform, tag: tag, layer: layer, active: false);
		Box(o, 4, height, true, height / 2);
		Rend(o, 4, height);
		return o;
	}

	static void DeactivatePoint(GameObject enemy)
	{
		// A 4 by 6 marker 3 above the enemy's origin; as a child it moves with the enemy.
		Add<LukaDeactivatePointScript>(Rend(Obj("DeactivatePoint", enemy.transform, 0, 3), 4, 6).gameObject);
	}

	/// <summary>A track piece, 120 long, flat; inactive until SpawnTerrainScript places it.</summary>
	static GameObject Piece(int index, GameObject[] patterns)
	{
		Vector2 entry = PieceEntry[index];
		// Worked for index 0, entry (0, 36): exit is -120, and the ground centred at (-60, 34),
		// 120 by 4, covers x 0 to -120 with its top at 36.
		float exit = entry.x - PieceLength;
		GameObject piece = Obj(PieceNames[index], active: false);
		GameObject ground = Obj("Ground", piece.transform, entry.x - PieceLength / 2, entry.y - 2, "plat");
		Box(ground, PieceLength, 4, false);
		Rend(ground, PieceLength, 4);
		// Markers are measured from the entry toward the exit: ForCoinPos 60 in, SpawnPoint and
		// DestroyPoint at the exit, the boost trigger 15 and Cubical 20 before it.
		Obj("ForCoinPos", piece.transform, entry.x - 60, entry.y + 3);
		Obj("SpawnPoint", piece.transform, exit, entry.y);
		Box(Obj("BoostTrigerGo", piece.transform, exit + 15, entry.y + 5, "BoostJumpTrigger"), 4, 10, true);

		GameObject cubical = Obj("Cubical", piece.transform, exit + 20, entry.y);
		Rend(cubical, 2, 2);
		// The spawner's place comes from PieceSpawner alone, not from entry or exit; its cubical
		// is the CubicalScript on the marker built just above.
		SpawnTerrainScript spawner = Add<SpawnTerrainScript>(Obj("TerrainSpawner", piece.transform, PieceSpawner[index].x, PieceSpawner[index].y));
		spawner.cubical = Add<CubicalScript>(cubical);
		Add<DestroyTerrainScript>(Rend(Obj("DestroyPoint", piece.transform, exit, entry.y), 2, 2).gameObject);

		// EnemySection sits 70 in and 10 above the ground top, and its child 10 lower, on the
		// ground. The child's name depends on index: 1 gives PosFirstTerrain, 2 PosThreeTerrain, 0
		// and 3 PosTwoTerrain.
		GameObject section = Obj("EnemySection", piece.transform, entry.x - 70, entry.y + 10);
		Rend(section, 4, 4);
		Obj(index == 1 ? "PosFirstTerrain" : index == 2 ? "PosThreeTerrain" : "PosTwoTerrain", section.transform, 0, -10);
		Add<GenerateEnemyScript>(section);

		// CoinPoint is 30 in, PowerPoint1 50 and PowerPoint2 95, all 3 above the ground. The two
		// rows under CoinPoint sit at 0 and -40 from it and, unlike the shared patterns, get
		// CoinPatternScrpt.
		GameObject coinPoint = Obj("CoinPoint", piece.transform, entry.x - 30, entry.y + 3);
		GameObject power1 = Obj("PowerPoint1", piece.transform, entry.x - 50, entry.y + 3);
		GameObject power2 = Obj("PowerPoint2", piece.transform, entry.x - 95, entry.y + 3);
		Obj("CoinSpawn1", coinPoint.transform);
		CoinHolderScript holder = Add<CoinHolderScript>(coinPoint);
		holder.coinPattern = new[] { CoinRow(coinPoint.transform, "PiecePatternA", 0, 0, true), CoinRow(coinPoint.transform, "PiecePatternB", -40, 0, true) };
		Add<SelectCoinPattern>(coinPoint).coinsSpawnPointArray = new[] { power1, power2 };
		// The three points reach CreateTerrainScript in the order CoinPoint, PowerPoint1,
		// PowerPoint2.
		Add<CreateTerrainScript>(piece).coinSpawnPoint = new[] { coinPoint, power1, power2 };
		return piece;
	}

	static void Hud(GameState state, ScoreManager score, PowerUpManager powers, StoreManagement store, FacebookManagement facebook, Highscore highscore, PlayerScript player, GameObject astroboy)
	{
		GameObject ui = Obj("UI Root");
		Transform root = ui.transform;
		GameObject clickObject = Obj("ClickManager", root);
		ClickManagerHUD click = Add<ClickManagerHUD>(clickObject);
		// The click manager is handed to score, powers and player before any panel exists, and
		// most buttons below send to its object.
		click.gameStateScript = state;
		click.MyPlayer = astroboy;
		click.idleTexture = Tex("kid_idle");
		score.clickmanager = click;
		powers.clickmanager = click;
		player.clickManagerHud = click;
		// One hidden loading sprite is shared by the click manager, facebook, both leaderboard
		// scripts and the game-over script.
		GameObject loading = Sprite(root, "LoadingSprite", "loading", false).gameObject;
		click.loadingSprite = loading;
		facebook.loadingSprite = loading;

		// Main menu.
		GameObject menu = Obj("MainMenuHUD", root);
		Add<MenuBackHandleScript>(menu);
		click._mainMenuHUD = menu;
		Button(menu.transform, "PlayButton", clickObject, "PlayButtonMainMenu");
		Button(menu.transform, "RateButton", clickObject, "RateThisApp");
		Button(menu.transform, "MoreButton", clickObject, "MoreApp");
		Button(menu.transform, "LeaderboardButton", clickObject, "HighScoreBtnMainMenu");
		Button(menu.transform, "ShopButton", clickObject, "ShowScrollView");
		Button(menu.transform, "SettingsButton", clickObject, "SettingButton");
		click._soundButton = Button(menu.transform, "SoundButton", clickObject, "CallSoundButton", "sound_on");

		Settings(root, menu, click);
		// GameOverHUD is made before Shop because Shop stores it, but its contents are filled only
		// by GameOver at the end.
		GameObject gameOver = Obj("GameOverHUD", root, active: false);
		click._gameOverHUD = gameOver;
		Shop(root, menu, gameOver, click, store);
		Leaderboard(root, menu, click, facebook, highscore, loading);
		GamePlay(root, click, powers);

		GameObject pause = Obj("GamePauseHUD", root, active: false);
		click._gamePauseHUD = pause;
		// All pause buttons send to the click manager; the panel starts hidden.
		Button(pause.transform, "ResumeButton", clickObject, "ResumeBtnGmPause");
		Button(pause.transform, "RestartButton", clickObject, "RestartBtnGmPause");
		Button(pause.transform, "HomeButton", clickObject, "HomeBtnGmPause");
		Button(pause.transform, "SoundButton", clickObject, "SoundBtnGmPause");

		GameOver(gameOver, click, facebook, menu, loading);
	}

	static void Settings(Transform root, GameObject menu, ClickManagerHUD click)
	{
		GameObject panel = Obj("SettingHUD", root, active: false);
		click._settingMenuHUD = panel;
		// Settings buttons send to the panel itself, where SettingHUD lives, not to the click
		// manager; each toggle gets a label child.
		SettingHUD settings = Add<SettingHUD>(panel);
		settings.menuHUD = menu;
		settings.settingHUD = panel;
		settings.soundBtn = Button(panel.transform, "SoundButton", panel, "SoundButton", "sound_on");
		Label(settings.soundBtn.transform, "Sound_Label", "Sound On");
		settings.reminderBtn = Button(panel.transform, "ReminderButton", panel, "ReminderBtn", "reminder_on");
		Label(settings.reminderBtn.transform, "Reminder_Label", "Reminder On");
		settings.notificationBtn = Button(panel.transform, "NotificationButton", panel, "NotificationBtn", "notification_on");
		Label(settings.notificationBtn.transform, "Notification_Label", "Notification On");
		settings.privacyBtn = Button(panel.transform, "PrivacyButton", panel, "PrivacyBtn");
		settings.cancelBtn = Button(panel.transform, "CancelButton", panel, "CancelBtn");
	}

	static void Shop(Transform root, GameObject menu, GameObject gameOver, ClickManagerHUD click, StoreManagement store)
	{
		GameObject panel = Obj("ScrollViewHUD", root, active: false);
		click._scrollViewHUD = panel;
		ScrollViewScript shop = Add<ScrollViewScript>(panel);
		shop._mainMenuHUD = menu;
		shop._scrollViewHUD = panel;
		shop.GameOverHUD = gameOver;
		shop.topText = Sprite(panel.transform, "TopText", "boost_text").gameObject;
		shop.boostButton = Button(panel.transform, "BoostTab", panel, "performBoostButtonOnClick", "boost_pressed");
		shop.storeButton = Button(panel.transform, "StoreTab", panel, "performStoreButtonOnClick", "store_normal");
		shop.earncoinButton = Button(panel.transform, "EarnCoinTab", panel, "performEarnCoinButtonOnClick", "earncoin_normal");
		Button(panel.transform, "HomeButton", panel, "homeButtonOnClick");
		store.storeCoinDisplay = Label(panel.transform, "Coins");
		store.storeKeyDisplay = Label(panel.transform, "Keys");

		GameObject boost = Obj("BoostGrid", panel.transform);
		shop.boostGridPanel = boost;
		// upgrades, prices and bars are parallel: index i is one item with a BuyButton sending
		// upgrades[i] + "_BuyButtonClick", a Price label and a Level slider. The store assignments
		// below rely on this order.
		string[] upgrades = { "coinDoubler", "magnet", "tornado", "multiplyer", "powerBooster", "jumboCoin", "doubleJump" };
		var prices = new UILabel[7];
		var bars = new UISlider[7];
		for (int i = 0; i < upgrades.Length; i++)
		{
			GameObject item = Obj(upgrades[i], boost.transform);
			Button(item.transform, "BuyButton", panel, upgrades[i] + "_BuyButtonClick");
			prices[i] = Label(item.transform, "Price");
			bars[i] = Add<UISlider>(Obj("Level", item.transform));
		}
		store.coinDoublerLabel = prices[0]; store.coinDoublerProgressBar = bars[0];
		store.magnetLabel = prices[1]; store.magnetButtonProgressBar = bars[1];
		store.tornadoLabel = prices[2]; store.tornado_PowerButtonProgressBar = bars[2];
		store.multiplierLabel = prices[3]; store.multiplierButtonProgressBar = bars[3];
		store.powerBoosterLabel = prices[4]; store.powerBoosterProgressBar = bars[4];
		store.powerJumboLabel = prices[5]; store.jumboProgressBar = bars[5];
		store.doubleJumpLabel = prices[6]; store.doubleJumpProgressBar = bars[6];
		// The lookup uses the item name from the loop; renaming "multiplyer" there breaks it.
		store.scoreMultiplier = Label(boost.transform.FindChild("multiplyer"), "Multiplier");

		// Only the boost grid starts shown; the store and earn-coin grids start inactive.
		GameObject packs = Obj("StoreGrid", panel.transform, active: false);
		shop.storeGridPanel = packs;
		Button(packs.transform, "StackOfCoins", panel, "stackOfCoins_BuyButtonClick");
		Button(packs.transform, "BagOfCoins", panel, "bagOfCoins_BuyButtonOnClick");
		Button(packs.transform, "PileOfCoins", panel, "pileOfCoins_BuyButtonClick");
		Button(packs.transform, "BucketOfCoins", panel, "pilesOfCoins_BuyButtonClick");
		Button(packs.transform, "SaveMeKeys", panel, "saveMeKeys_BuyButtonClick");

		GameObject earn = Obj("EarnCoinGrid", panel.transform, active: false);
		shop.earncoinGridPanel = earn;
		shop.earnGridPanel = Add<UIGrid>(earn);
		shop.facebookLikeGrid = Button(earn.transform, "FacebookLike", panel, "facebook_LikeButtonClick");
		Label(shop.facebookLikeGrid.transform, "Reward", "Like us: 500 coins");
		Button(earn.transform, "TwitterFollow", panel, "twitter_LikeButtonClick");
	}

	static UILabel[] Rows(Transform board, string prefix, out UILabel[] scores, out UITexture[] images)
	{
		// Always nine rows named prefix1 to prefix9, each with Name, Score and Picture; the three
		// arrays share indices.
		var names = new UILabel[9];
		scores = new UILabel[9];
		images = new UITexture[9];
		for (int i = 0; i < 9; i++)
		{
			GameObject row = Obj(prefix + (i + 1), board);
			names[i] = Label(row.transform, "Name");
			scores[i] = Label(row.transform, "Score");
			images[i] = Add<UITexture>(Obj("Picture", row.transform));
		}
		return names;
	}

	static void Leaderboard(Transform root, GameObject menu, ClickManagerHUD click, FacebookManagement facebook, Highscore highscore, GameObject loading)
	{
		GameObject panel = Obj("LeaderBoardHUD", root, active: false);
		click._leaderBoardHUD = panel;
		LeaderBoardHUDScript hud = Add<LeaderBoardHUDScript>(panel);
		LeaderBoardManagement management = Add<LeaderBoardManagement>(panel);
		hud.LeaderBoardHUD = panel;
		hud.MenuScreenHUD = menu;
		hud.loadingSprite = management.loadingSprite = loading;

		GameObject friends = Obj("FriendsBoard", panel.transform, active: false);
		facebook.names = Rows(friends.transform, "Row", out facebook.scores, out facebook.images);
		GameObject global = Obj("GlobalBoard", panel.transform, active: false);
		// The global board builds pictures too, but only its names and scores go to highscore.
		highscore.names = Rows(global.transform, "Row", out highscore.scores, out UITexture[] unused);
		GameObject center = Obj("LogInPrompt", panel.transform, active: false);
		// Chained assignments give one object to several scripts: friends goes to hud, management
		// and click, and below also to facebook as its centre leaderboard.
		hud._facebookLeaderBoardHUD = management.facebookLeaderBoardHUD = click._facebookLeaderBoardHUD = friends;
		hud._globalHUD = management.globalLeaderBoardHUD = global;
		hud._centerLogInHUD = management.centerHUD = click._centerHUD = center;
		facebook.centerLeaderBoardHUD = friends;
		facebook.centerHUD = center;

		hud.logInImage = management.logInImage = Button(center.transform, "LogInImage", panel, "FBLogIn");
		Label(hud.logInImage.transform, "Text", "Log in to see your friends");
		hud.tryToReconnectImage = management.tryToReconnectImage = Button(center.transform, "TryToReconnect", panel, "TryAgain");
		Label(hud.tryToReconnectImage.transform, "Text", "Try to reconnect");
		hud.tryToReconnectGBL = Button(center.transform, "TryToReconnectGlobal", panel, "TryAgainGBL");
		Label(hud.tryToReconnectGBL.transform, "Text", "Try to reconnect");
		hud.facebookIcon = management.facebookIcon = Sprite(center.transform, "FacebookIcon", "facebook").gameObject;
		hud.challengeText = management.challengeText = Label(center.transform, "ChallengeText", "Challenge your friends").gameObject;
		hud.globalIcon = management.globalIcon = Sprite(center.transform, "GlobalIcon", "global").gameObject;
		hud.globalChallengeText = management.globalChallengeText = Label(center.transform, "GlobalChallengeText", "Compete with the world").gameObject;
		facebook.centerLogInImage = hud.logInImage;
		facebook.centerTryAgainImage = hud.tryToReconnectImage;

		hud.facebookButton = management.facebookButton = Button(panel.transform, "FriendsTab", panel, "ActionFacebookLeaderBoard", "friends_pressed");
		hud.globalscoreButton = management.globalscoreButton = Button(panel.transform, "GlobalTab", panel, "ActionGlobalLeaderBoard", "global");
		Button(panel.transform, "BackButton", click.gameObject, "HomeButtonClick");
	}

	static void GamePlay(Transform root, ClickManagerHUD click, PowerUpManager powers)
	{
		GameObject panel = Obj("GamePlayHUD", root, active: false);
		click._gamePlayHUD = panel;
		// Distance and coin count start at 0 and the multiplier at 1x.
		click.TotalScoreGamPlay = Label(panel.transform, "Distance", "0");
		click.TotalStarGamPlay = Label(panel.transform, "CoinCount", "0");
		click.Head1 = Sprite(panel.transform, "Head1", "head");
		click.Head2 = Sprite(panel.transform, "Head2", "head");
		click.Head3 = Sprite(panel.transform, "Head3", "head");
		powers.scoreMultiplierLabel = Label(panel.transform, "Multiplier", "1x");
		Button(panel.transform, "PauseButton", click.gameObject, "GamePauseHUD");
		// Slots 0 and 1 of bar, icon and glow become the first and second sets; the two glow
		// objects are shared by click and powers.
		GameObject[] bar = new GameObject[2], icon = new GameObject[2], glow = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			bar[i] = Obj("PowerBar" + (i + 1), panel.transform, active: false);
			Add<UISlider>(bar[i]);
			Add<ProgressBarScript>(bar[i]);
			icon[i] = Sprite(panel.transform, "PowerIcon" + (i + 1), "", false).gameObject;
			glow[i] = Sprite(panel.transform, "PowerGlow" + (i + 1), "", false).gameObject;
		}
		click._progressbar = bar[0]; click._secondProgressbar = bar[1];
		click._multiplyerIcon = icon[0]; click._secondMultiplyerIcon = icon[1];
		click._glowMultiplyerIcon = glow[0]; click._glowSecondMultiplyerIcon = glow[1];
		powers.FirstGlowProgressbarIcon = glow[0];
		powers.SecondGlowProgressbarIcon = glow[1];
	}

	static void GameOver(GameObject panel, ClickManagerHUD click, FacebookManagement facebook, GameObject menu, GameObject loading)
	{
		GameOverHUDScript script = Add<GameOverHUDScript>(panel);
		GameObject clickObject = click.gameObject;
		// The panel's main buttons send to the click manager, while the log-in buttons inside send
		// to the panel.
		click.TotalScoreGameOver = Label(panel.transform, "Distance");
		click.TotalStarGameOver = Label(panel.transform, "CoinTotal");
		Button(panel.transform, "PlayAgainButton", clickObject, "PlayBtnGmOver");
		Button(panel.transform, "HomeButton", clickObject, "HomeBtnGmOver");
		Button(panel.transform, "ShopButton", clickObject, "ShopBtnGmOver");
		script.loadingSprite = loading;
		script.MenuScreen = menu;
		script.GameOverScreen = panel;

		GameObject board = Obj("FriendsBoard", panel.transform, active: false);
		// Game-over rows go to facebook's second set, names1, scores1 and images1, apart from the
		// leaderboard's rows.
		facebook.names1 = Rows(board.transform, "Row", out facebook.scores1, out facebook.images1);
		GameObject login = Obj("LogInPrompt", panel.transform, active: false);
		script.leaderBoardHUD = facebook.gameOverLeaderBoardHUD = board;
		script.logInHUD = facebook.gameOverCenterHUD = login;
		script.logInImage = facebook.gameOverLogInImage = Button(login.transform, "LogInImage", panel, "LogIn");
		Label(script.logInImage.transform, "Text", "Log in to see your friends");
		script.tryAgainImage = facebook.gameOverTryAgainImage = Button(login.transform, "TryAgainImage", panel, "TryAgain");
		Label(script.tryAgainImage.transform, "Text", "No connection: try again");
		// The retry button starts hidden inside the already hidden log-in prompt, so both must be
		// turned on to show it.
		script.tryAgainImage.SetActive(false);
	}
}
