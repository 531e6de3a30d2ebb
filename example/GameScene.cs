/*
 * Builds the game's scene in code for the command layer to drive. build clears the engine host and
 * calls buildScene, which makes the prefabs and the ball, then the managers, cameras, level and
 * states, and adds the StateManager as its last step, pointed at the start menu. The small static
 * helpers create objects, placeholder art and colliders. The per-screen builders wire components
 * together through their public fields and return the UI root each state shows. Objects bound to a
 * method go into buttons, which the tap command checks before it looks for pointer handlers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's one scene from its real classes, with their public fields set as the scene
/// sets them. Art and sounds are blank placeholders with names. Scripts wake in the order they are
/// added here, so the managers come first and the StateManager last.
/// </summary>
public partial class GameScene
{
	/// <summary>Buttons that the scene binds to a method, as the engine's button component does.</summary>
	public Dictionary<GameObject, Action> buttons = new Dictionary<GameObject, Action>();
	/// <summary>
	/// The camera of the start menu, the run, game over and settings; its object also carries the
	/// SwipeGesture that the swipe command looks up on the current state's camera.
	/// </summary>
	public Camera mainCamera;

	static GameObject make(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
	{
		GameObject go = new GameObject(name);
		// The parent is set before the local position, so x and y are relative to the parent:
		// make("Ground", level, 0, -9) sits 9 units below Level.
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		// Activation comes last, so an object made with active false is built hidden; hidden UIs
		// and prefabs depend on this.
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Wrapped so every component in the scene is added in code order, the order in which the
	/// scene's scripts wake.
	/// </summary>
	static T add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

	static SpriteRenderer sprite(GameObject go, string spriteName)
	{
		SpriteRenderer renderer = add<SpriteRenderer>(go);
		// The placeholder sprite carries only a name, which the show command prints as
		// sprite=NAME.
		renderer.sprite = new Sprite(spriteName);
		return renderer;
	}

	static Sprite[] sprites(string prefix, int count)
	{
		Sprite[] list = new Sprite[count];
		// Names are the prefix plus a zero-based index: sprites("totem", 3) gives totem0, totem1
		// and totem2.
		for (int i = 0; i < count; i++) list[i] = new Sprite(prefix + i);
		return list;
	}

	static MeshRenderer mesh(GameObject go)
	{
		MeshRenderer renderer = add<MeshRenderer>(go);
		// The material is named after the object, so show prints material=AchievementsButton for
		// that button.
		renderer.material = new Material(go.name);
		return renderer;
	}

	static T collider<T>(GameObject go, bool trigger, float width = 1, float height = 1) where T : Collider2D
	{
		T c = add<T>(go);
		c.isTrigger = trigger;
		// Width and height apply only to boxes; circle and edge colliders keep their defaults. The
		// hit command's bounce reads this box size to choose which side the ball is sent off from,
		// and uses half-sizes of 0.5 for any other shape.
		if (c is BoxCollider2D box) box.size = new Vector2(width, height);
		return c;
	}

	static Text text(GameObject go) { return add<Text>(go); }

	GameObject button(string name, GameObject parent, Action press, float x = 0, float y = 0)
	{
		GameObject go = make(name, parent, x, y);
		sprite(go, name);
		// A later assignment to the same key replaces the action, which is how callers bind a
		// method of a component added to the object after it was made with a null action.
		buttons[go] = press;
		return go;
	}

	/// <summary>
	/// Each stat array needs at least four entries, where index 0 to 3 feeds levels 1 to 4. In
	/// prices, index 0 is the buying price and 1 to 3 are the upgrade prices; for Base, 0, 50, 200
	/// and 800.
	/// </summary>
	static Helmet helmet(GameObject parent, string name, int number, int unlock, int[] hp, int[] gravity, int[] gold, int[] speed, int[] size, int[] prices)
	{
		Helmet h = add<Helmet>(make(name, parent));
		h.helmetName = name; h.helmetNumber = number; h.distanceToUnlock = unlock;
		// Level sprites are named after the helmet plus the level number, for example Gold1 to
		// Gold4.
		h.spriteLevel1 = new Sprite(name + "1"); h.spriteLevel2 = new Sprite(name + "2");
		h.spriteLevel3 = new Sprite(name + "3"); h.spriteLevel4 = new Sprite(name + "4");
		h.hpIncrease1 = hp[0]; h.hpIncrease2 = hp[1]; h.hpIncrease3 = hp[2]; h.hpIncrease4 = hp[3];
		h.gravityScale1 = gravity[0]; h.gravityScale2 = gravity[1]; h.gravityScale3 = gravity[2]; h.gravityScale4 = gravity[3];
		h.goldIncrease1 = gold[0]; h.goldIncrease2 = gold[1]; h.goldIncrease3 = gold[2]; h.goldIncrease4 = gold[3];
		h.speedIncrease1 = speed[0]; h.speedIncrease2 = speed[1]; h.speedIncrease3 = speed[2]; h.speedIncrease4 = speed[3];
		h.sizeIncrease1 = size[0]; h.sizeIncrease2 = size[1]; h.sizeIncrease3 = size[2]; h.sizeIncrease4 = size[3];
		h.initialPrice = prices[0]; h.upgradePrice1 = prices[1]; h.upgradePrice2 = prices[2]; h.upgradePrice3 = prices[3];
		return h;
	}

	static World world(GameObject parent, string name, float speedRatio, float endDistance)
	{
		World w = add<World>(make(name, parent));
		w.worldName = name; w.speedRatio = speedRatio; w.endDistance = endDistance;
		return w;
	}

	static GameObject prefabWithAnimator(string name)
	{
		GameObject go = make(name);
		add<Animator>(go);
		// The finished object goes through EngineHost.prefab, and the value that call returns is
		// what callers hold on to.
		return EngineHost.prefab(go);
	}

	/// <summary>Destroys any scene that was loaded and builds a new one; the first frame loads it.</summary>
	public static GameScene build()
	{
		// Unloads first so that objects of an earlier build cannot be found by name next to the
		// new ones.
		EngineHost.unload();
		GameScene scene = new GameScene();
		scene.buildScene();
		return scene;
	}

	void buildScene()
	{
		// Prefabs: outside the scene until instantiated.
		GameObject trail = make("Trail");
		// The trail prefab is made before the ball, because trailScript on the ball keeps a
		// reference to it.
		add<TrailRenderer>(trail);
		EngineHost.prefab(trail);
		GameObject swipeHint = prefabWithAnimator("SwipeHint");
		GameObject cannonSmoke = make("CannonSmoke");
		add<Animator>(cannonSmoke);
		// The smoke gets a one-second lifetime from destroyAfterXSeconds; the flash gets only an
		// Animator.
		add<destroyAfterXSeconds>(cannonSmoke).timeToLive = 1f;
		EngineHost.prefab(cannonSmoke);
		GameObject cannonFlash = prefabWithAnimator("CannonFlash");

		GameObject swipePlatform = make("SwipePlatform");
		GameObject platformFill = make("platform", swipePlatform);
		SpriteRenderer fill = sprite(platformFill, "platform");
		fill.color = new Color(1, 1, 1, 0.5f);
		// The spawned platform's child holds the solid edge, a 4 by 1 trigger box and
		// SpawnedPlatformScript, and is tagged SpawnedPlatform; its sibling only carries the
		// half-transparent fill that the script is given.
		GameObject platformCollider = make("boxCollider", swipePlatform);
		platformCollider.tag = "SpawnedPlatform";
		collider<EdgeCollider2D>(platformCollider, false);
		collider<BoxCollider2D>(platformCollider, true, 4, 1);
		SpawnedPlatformScript spawned = add<SpawnedPlatformScript>(platformCollider);
		spawned.worldPlatforms = sprites("platformWorld", 5);
		spawned.spriteRenderer = fill;
		EngineHost.prefab(swipePlatform);

		// The ball prefab is built before the managers because CharacterManager is given it as its
		// default ball further down.
		GameObject ball = buildBall(trail);

		// Managers.
		GameObject managers = make("Managers");
		add<NetworkInterface>(make("NetworkInterface", managers));
		AdsManager ads = add<AdsManager>(make("AdsManager", managers));
		add<OpenIABInterface>(make("OpenIABInterface", managers)).adsManager = ads;
		GoogleAnalyticsV3 analytics = add<GoogleAnalyticsV3>(make("Analytics", managers));
		ServicesManager services = add<ServicesManager>(make("ServicesManager", managers));
		services.googleAnalytics = analytics;

		GameObject soundObject = make("SoundManager", managers);
		// The SoundManager object has its own AudioSource, and each effect gets a child with its
		// own AudioSource and a clip named after the effect, so show on "coin" prints clip=coin.
		add<AudioSource>(soundObject);
		SoundManager sound = add<SoundManager>(soundObject);
		foreach (string effect in new[] { "menu", "bounce", "cannon", "coin", "clang", "hammer" })
			add<AudioSource>(make(effect, soundObject)).clip = new AudioClip(effect);

		GameObject musicObject = make("Music", managers);
		// The music source starts at volume 0.1, which show prints as volume=0.1.
		add<AudioSource>(musicObject).volume = 0.1f;
		musicManager music = add<musicManager>(musicObject);
		music.availableClips = new[] { new AudioClip("Theme"), new AudioClip("Forrest"), new AudioClip("Volcano") };

		TimeManager time = add<TimeManager>(make("TimeManager", managers));
		time.minTimeScale = 0.3f;
		time.music = music;

		ScoreManager score = add<ScoreManager>(make("ScoreManager", managers));
		MoneyManager money = add<MoneyManager>(make("MoneyManager", managers));
		PlatformsManager platforms = add<PlatformsManager>(make("PlatformsManager", managers));
		platforms.spawnedPlatform = swipePlatform;
		// The spawned-platform list starts empty rather than null.
		platforms.listSpawnedPlatforms = new List<GameObject>();

		GameObject helmets = make("Helmets");
		HelmetManager helmetManager = add<HelmetManager>(make("HelmetManager", managers));
		// Helmet arguments are name, number, unlock distance, then hp, gravity, gold, speed and
		// size per level, then prices. Unlock distances rise by 100 from Base at 0 to Antigrav at
		// 400.
		helmetManager.baseHelmet = helmet(helmets, "Base", 1, 0, new[] { 1, 1, 2, 2 }, new[] { 7, 7, 7, 7 }, new[] { 0, 5, 10, 15 }, new[] { 0, 5, 10, 15 }, new[] { 0, 0, 0, 0 }, new[] { 0, 50, 200, 800 });
		helmetManager.goldHelmet = helmet(helmets, "Gold", 2, 100, new[] { 0, 0, 1, 1 }, new[] { 7, 7, 7, 7 }, new[] { 25, 50, 75, 100 }, new[] { 0, 0, 0, 0 }, new[] { 0, 0, 0, 0 }, new[] { 150, 300, 900, 2500 });
		helmetManager.heavyHelmet = helmet(helmets, "Heavy", 3, 200, new[] { 1, 1, 2, 2 }, new[] { 9, 10, 11, 12 }, new[] { 0, 0, 0, 0 }, new[] { 0, 0, 0, 0 }, new[] { 10, 20, 30, 40 }, new[] { 250, 500, 1500, 4000 });
		helmetManager.speedHelmet = helmet(helmets, "Speed", 4, 300, new[] { 0, 0, 1, 1 }, new[] { 7, 7, 7, 7 }, new[] { 0, 0, 0, 0 }, new[] { 10, 20, 30, 50 }, new[] { 0, 0, 0, 0 }, new[] { 350, 700, 2000, 5000 });
		helmetManager.antigravHelmet = helmet(helmets, "Antigrav", 5, 400, new[] { 0, 0, 1, 1 }, new[] { 6, 5, 4, 3 }, new[] { 0, 0, 0, 0 }, new[] { 0, 0, 0, 0 }, new[] { 0, 0, 0, 0 }, new[] { 450, 900, 2500, 6000 });

		WorldManager worlds = add<WorldManager>(make("WorldManager", managers));
		// Five worlds in order, each faster than the last; Castle's end distance of 100000 matches
		// the ground's width.
		worlds.worlds = new[] {
			world(worlds.gameObject, "Forrest", 1f, 150), world(worlds.gameObject, "Mountains", 1.1f, 300),
			world(worlds.gameObject, "Desert", 1.2f, 450), world(worlds.gameObject, "Volcano", 1.3f, 600),
			world(worlds.gameObject, "Castle", 1.5f, 100000) };

		add<AchievementsManager>(make("AchievementsManager", managers));
		add<LeaderBoardsManager>(make("LeaderBoardsManager", managers));
		add<Invoker>(make("Invoker", managers));
		add<FullscreenManagerScript>(make("FullscreenManager", managers));
		CharacterManager characters = add<CharacterManager>(make("CharacterManager", managers));
		characters.inGameBallDefault = ball;
		// The ball's start point is (-8, 4).
		characters.initialPos = new Vector3(-8, 4, 0);

		// The main camera, shared by the start menu, the run, game over and settings; CameraScript moves its rig.
		GameObject rig = make("CameraRig");
		rig.transform.position = new Vector3(0, 0, -10);
		GameObject cameraObject = make("MainCamera", rig);
		mainCamera = add<Camera>(cameraObject);
		mainCamera.orthographicSize = 10;
		add<CameraScript>(cameraObject).dampTime = 0.2f;
		// SwipeGesture sits only on the main camera, so swipe answers "no game view on this
		// screen" while the shop, whose state camera is ShopCamera, is current.
		add<SwipeGesture>(cameraObject).platformToSpawn = swipePlatform;
		add<CameraShake>(cameraObject);
		// The shop camera starts inactive and has no CameraScript, SwipeGesture or CameraShake.
		Camera shopCamera = add<Camera>(make("ShopCamera", null, 0, 0, false));
		shopCamera.orthographicSize = 10;

		GameObject preventRaycast = make("PreventRaycastBackground", null, 0, 0, false);
		GameObject logPopup = make("LogPopup", null, 0, 0, false);
		services.logPopup = logPopup;
		button("SignInButton", logPopup, () => services.Authenticate());
		// Both popup buttons are bound by lambda, so they act on the services object and the popup
		// captured here.
		button("LogPopupClose", logPopup, () => logPopup.SetActive(false));

		// The level is built before the states; it needs only the ScoreManager, which gets its
		// best-distance marker there.
		buildLevel(score);

		// The states, each with its UI; only the start menu's is shown at launch.
		GameObject states = make("States");
		// States are children of one States object, and each is then linked by fields to the
		// states it can move to.
		startMenuState startMenu = add<startMenuState>(make("StartMenuState", states));
		inGameState inGame = add<inGameState>(make("InGameState", states));
		pauseState pause = add<pauseState>(make("PauseState", states));
		gameOverState gameOver = add<gameOverState>(make("GameOverState", states));
		shopState shop = add<shopState>(make("ShopState", states));
		settingsState settings = add<settingsState>(make("SettingsState", states));

		startMenu.inGameState = inGame; startMenu.shopState = shop;
		startMenu.preventRaycastBackground = preventRaycast; startMenu.googleAnalytics = analytics;
		// Start menu and shop set timeScale 1.
		startMenu.stateCamera = mainCamera; startMenu.timeScale = 1;
		inGame.pauseState = pause; inGame.gameOverState = gameOver; inGame.startMenuState = startMenu;
		inGame.googleAnalytics = analytics; inGame.stateCamera = mainCamera; inGame.isPlayable = true;
		pause.inGameState = inGame; pause.startMenuState = startMenu;
		gameOver.settingsState = settings; gameOver.inGameState = inGame; gameOver.startMenuState = startMenu;
		gameOver.shopState = shop; gameOver.stateCamera = mainCamera;
		shop.startMenuState = startMenu; shop.gameOverState = gameOver; shop.inGameState = inGame;
		shop.preventRaycastBackground = preventRaycast; shop.googleAnalytics = analytics;
		shop.stateCamera = shopCamera; shop.timeScale = 1;
		settings.inGameState = inGame; settings.startMenuState = startMenu; settings.stateCamera = mainCamera;

		// buildStartMenu returns StartMenuUI, the one state UI made active; the other state UIs
		// are made inactive.
		startMenu.UIState = buildStartMenu(startMenu, preventRaycast, new[] { cannonSmoke, cannonFlash });
		inGame.UIState = buildInGame(inGame, money, swipeHint);
		pause.UIState = make("PauseUI", null, 0, 0, false);
		buildSoundButtons(pause.UIState, music, sound);
		// Resume is first made with a null action; the line after it binds resumeGame once
		// PauseScript exists on that object.
		PauseScript pauseScript = add<PauseScript>(button("ResumeButton", pause.UIState, null));
		buttons[pauseScript.gameObject] = pauseScript.resumeGame;
		// The BackButton is not put into buttons, so tap reaches it only through pointer handlers
		// on its components.
		add<BackButtonScript>(make("BackButton", pause.UIState));
		MenuButtonScript pauseMenu = add<MenuButtonScript>(button("MenuButton", pause.UIState, null));
		buttons[pauseMenu.gameObject] = pauseMenu.toMenu;
		gameOver.UIState = buildGameOver(money);
		settings.UIState = make("SettingsUI", null, 0, 0, false);
		// This creates a second MuteButton and NextSongButton with the same names as the ones
		// under PauseUI, so a name alone does not pick one of the two.
		buildSoundButtons(settings.UIState, music, sound);
		ResetHighscoreButtonScript reset = add<ResetHighscoreButtonScript>(button("ResetHighscoreButton", settings.UIState, null));
		buttons[reset.gameObject] = reset.resetHighscore;
		SettingsScript closeSettings = add<SettingsScript>(button("CloseSettingsButton", settings.UIState, null));
		buttons[closeSettings.gameObject] = closeSettings.hideSettings;
		buildShop(shop, money, helmetManager);

		// StateManager is created last with the start menu as its current state; tap, swipe and
		// status all read StateManager.instance.currentState.
		add<StateManager>(make("StateManager", managers)).currentState = startMenu;
	}

	GameObject buildBall(GameObject trail)
	{
		// The ball is built inactive and then turned into a prefab, so it does not take part in
		// the scene until a copy is made.
		GameObject ball = make("Ball", null, 0, 0, false);
		ball.tag = "Ball";
		add<Rigidbody2D>(ball);
		// The root's solid circle collider is the one that hit passes in the ball's trigger
		// messages; the DetectionTrigger child below adds a second, trigger circle.
		collider<CircleCollider2D>(ball, false);
		GameObject sprites = make("Sprites", ball);
		GameObject ballSprite = make("BallSprite", sprites);
		sprite(ballSprite, "ball");
		add<BlinkScript>(ballSprite);
		GameObject helmetSprite = make("Helmet", sprites);
		add<SpriteRenderer>(helmetSprite);
		add<BlinkScript>(helmetSprite);
		add<InGameHelmet>(helmetSprite);
		GameObject faceGood = make("FaceGood", ball);
		sprite(faceGood, "faceGood");
		// FaceBad starts hidden and FaceGood shown; Ball and BallHpManagement both receive the two
		// faces.
		GameObject faceBad = make("FaceBad", ball, 0, 0, false);
		sprite(faceBad, "faceBad");
		GameObject deathAnim = make("DeathAnim", ball);
		DeathAnimManager death = add<DeathAnimManager>(deathAnim);
		death.deathAnimator = add<Animator>(deathAnim);
		GameObject container = make("TrailContainer", ball);
		GameObject detection = make("DetectionTrigger", ball);
		detection.tag = "DetectionTrigger";
		collider<CircleCollider2D>(detection, true);
		add<collisionDetection>(detection);

		// Ball and its helpers are added after all children exist, since their fields point at
		// those children.
		Ball b = add<Ball>(ball);
		b.initialForce = 1000;
		b.minimumSpeedY = 20;
		b.maximumSpeedY = 45;
		b.forceAngularVelocity = true;
		b.faceGood = faceGood; b.faceBad = faceBad;
		b.dangerBlur = make("DangerBlur", ball, 0, 0, false);
		BallHpManagement hp = add<BallHpManagement>(ball);
		hp.phasingTime = 1;
		hp.faceGood = faceGood; hp.faceBad = faceBad;
		hp.sprites = sprites; hp.deathAnimManager = death;
		// BlinkManager blinks the ball and helmet sprites, the same two objects that carry
		// BlinkScript.
		add<BlinkManager>(ball).objectsToBlink = new[] { ballSprite, helmetSprite };
		trailScript t = add<trailScript>(ball);
		t.trailRenderer = trail;
		t.container = container.transform;
		return EngineHost.prefab(ball);
	}

	void buildLevel(ScoreManager score)
	{
		GameObject level = make("Level");
		GameObject ground = make("Ground", level, 0, -9);
		// The ground is 100000 wide and 2 high, centred at y = -9, so its top edge is at y = -8.
		collider<BoxCollider2D>(ground, false, 100000, 2);
		add<Platform>(ground);
		GameObject wall = make("Wall", level, 60, 0);
		collider<BoxCollider2D>(wall, false, 1, 40);

		GameObject coin = make("Coin", level, 20, 0);
		collider<CircleCollider2D>(coin, true);
		// Level objects are named so the hit command can find them: hit Coin touches this 10-money
		// trigger.
		add<MoneyBonus>(coin).moneyBonus = 10;
		GameObject diamond = make("Diamond", level, 30, 2);
		collider<CircleCollider2D>(diamond, true);
		MoneyBonus diamondBonus = add<MoneyBonus>(diamond);
		diamondBonus.moneyBonus = 100;
		diamondBonus.isDiams = true;
		GameObject diamondText = make("DiamondText", level, 30, 3);
		text(diamondText).text = "+100";
		// The diamond's DiamsBonus is given the +100 text object that sits one unit above it.
		add<DiamsBonus>(diamond).text = diamondText;

		GameObject totem = make("Totem", level, 40, -6);
		sprite(totem, "totem2");
		// With a 1 by 3 box the half-size is (0.5, 1.5). Traced through hit's bounce: a ball at
		// (41, -5) is offset (1, 1) from (40, -6), so |1/0.5| = 2 beats |1/1.5| = 0.67 and the x
		// speed is made positive.
		collider<BoxCollider2D>(totem, false, 1, 3);
		destructibleItem item = add<destructibleItem>(totem);
		item.hp = 3;
		item.moneyIncrease = 15;
		// The totem has 3 hp and the three sprites totem0 to totem2.
		item.sprites = new List<Sprite>(sprites("totem", 3));

		GameObject danger = make("Danger", level, 45, -8.5f);
		danger.tag = "Danger";
		// Danger and Water are solid 200 by 1 boxes told apart by tag; DangerOneShot is a trigger,
		// so hit sends it trigger messages and no bounce.
		collider<BoxCollider2D>(danger, false, 200, 1);
		GameObject oneShot = make("DangerOneShot", level, 50, -8);
		oneShot.tag = "DangerOneShot";
		collider<BoxCollider2D>(oneShot, true, 4, 1);
		GameObject water = make("Water", level, 55, -8.5f);
		water.tag = "Water";
		collider<BoxCollider2D>(water, false, 200, 1);

		GameObject dash = make("DashPlatform", level, 25, -8.5f);
		collider<BoxCollider2D>(dash, false, 200, 1);
		add<Platform>(dash);
		PlatformDash dashScript = add<PlatformDash>(dash);
		dashScript.dashPowerX = 300;
		dashScript.dashPowerY = 200;
		GameObject destructible = make("DestructiblePlatform", level, 35, -4);
		collider<BoxCollider2D>(destructible, false, 4, 1);
		// Three platforms carry Platform: the dash platform also has PlatformDash with push 300 by
		// 200, this one is flagged destructible, and HighPlatform is plain.
		add<Platform>(destructible).isDestructible = true;
		GameObject high = make("HighPlatform", level, 70, 30);
		collider<BoxCollider2D>(high, false, 4, 1);
		add<Platform>(high);

		GameObject clockBounce = make("ClockBounce", level, 15, 3);
		// ClockBounce floats with gravity off, and its trigger collider means hit gives it trigger
		// messages only.
		add<Rigidbody2D>(clockBounce).gravityScale = 0;
		collider<CircleCollider2D>(clockBounce, true);
		add<ClockBounce>(clockBounce).initialForce = new Vector2(0, 200);
		GameObject clockCut = make("ClockCut", level, 65, 5);
		Rigidbody2D cutBody = add<Rigidbody2D>(clockCut);
		cutBody.mass = 100;
		collider<BoxCollider2D>(clockCut, false, 1, 3);
		add<ClockCut>(clockCut);
		GameObject clockWall = make("ClockWall", level, 75, 0);
		// The clock wall is kinematic and slides within -3 to 3 on its joint, with a motor speed
		// of 2.
		add<Rigidbody2D>(clockWall).isKinematic = true;
		SliderJoint2D slider = add<SliderJoint2D>(clockWall);
		slider.limits = new JointTranslationLimits2D { min = -3, max = 3 };
		slider.motor = new JointMotor2D { motorSpeed = 2 };
		collider<BoxCollider2D>(clockWall, false, 1, 6);
		add<ClockWall>(clockWall);

		GameObject volcano = make("Volcano", level, 80, -8);
		// The fireball's position is local to the volcano at (80, -8), so it starts at (78.5,
		// -8.3) and is tagged Danger.
		GameObject fireball = make("Fireball", volcano, -1.5f, -0.3f);
		fireball.tag = "Danger";
		add<Rigidbody2D>(fireball);
		collider<CircleCollider2D>(fireball, false);
		FireballScript fire = add<FireballScript>(fireball);
		fire.initialForce = new Vector2(-50, 1000);
		fire.lifespan = 3;
		fire.hp = 2;

		// The best-distance marker starts hidden.
		score.bestMarker = make("BestMarker", level, 0, 0, false);
	}

	GameObject buildStartMenu(startMenuState startMenu, GameObject preventRaycast, GameObject[] cannonEffects)
	{
		GameObject ui = make("StartMenuUI");
		// StartScreen is made without a parent, apart from StartMenuUI, and becomes the start
		// menu's stateScreen.
		GameObject screen = make("StartScreen");
		startMenu.stateScreen = screen;

		GameObject villagers = make("Villagers", screen, -4, -7);
		Rigidbody2D[] villagerBodies = new Rigidbody2D[2];
		for (int i = 0; i < 2; i++)
		{
			// Villagers sit 2 units apart inside Villagers at (-4, -7): Villager1 at (-4, -7) and
			// Villager2 at (-2, -7).
			villagerBodies[i] = add<Rigidbody2D>(make("Villager" + (i + 1), villagers, i * 2, 0));
			villagerBodies[i].isKinematic = true;
		}
		GameObject startBall = make("StartBall", screen, -6, -5);
		sprite(startBall, "ball");
		add<Rigidbody2D>(startBall).isKinematic = false;
		GameObject helmetArt = make("HelmetArt", startBall);
		add<SpriteRenderer>(helmetArt);
		add<StartScreenHelmet>(helmetArt);
		GameObject canonTop = make("CanonTop", screen, -6, -6);
		Rigidbody2D canonBody = add<Rigidbody2D>(canonTop);
		canonBody.gravityScale = 0;
		canonBody.mass = 4;
		collider<EdgeCollider2D>(canonTop, false);
		// The cannon gets the start ball, the villagers, both effect prefabs and an AnimFolder
		// object.
		CanonScript canon = add<CanonScript>(canonTop);
		canon.canonForce = new Vector2(400, 800);
		canon.ball = startBall;
		canon.villagers = villagers;
		canon.animations = cannonEffects;
		canon.animFolder = make("AnimFolder", screen);

		// PlayButton is not in buttons, so tap reaches it only through pointer handlers on its
		// components; it has no collider for tap to find disabled.
		GameObject play = make("PlayButton", ui, 0, -2);
		PlayButtonScript playScript = add<PlayButtonScript>(play);
		playScript.targetSprite = sprite(play, "play");
		playScript.canonScript = canon;
		playScript.preventRayCastBackground = preventRaycast;

		StartScreenScript startScreen = add<StartScreenScript>(screen);
		startScreen.playButton = play;
		startScreen.canonTop = canonTop;
		// The objects to reset are listed in this order: cannon, start ball, then both villagers.
		startScreen.objectsToReset = new[] { canonTop, startBall, villagerBodies[0].gameObject, villagerBodies[1].gameObject };
		startScreen.villagerFixes = villagerBodies;

		GameObject shopButton = make("ShopButton", ui, 6, -6);
		add<ShopButton>(shopButton).targetSprite = sprite(shopButton, "shop");
		GameObject newMarker = make("NewMarker", shopButton);
		sprite(newMarker, "new");
		add<NewButton>(newMarker).isOnButton = true;
		GameObject[] serviceButtons = buildServiceButtons(ui);
		// Anchors go to indices 0, 1 and 3 of the returned array (achievements, leaderboards and
		// buy); the share button gets none.
		add<AnchorScript>(serviceButtons[0]).position = new Vector2(0.9f, 0.1f);
		add<AnchorScript>(serviceButtons[1]).position = new Vector2(0.8f, 0.1f);
		add<AnchorScript>(serviceButtons[3]).position = new Vector2(0.1f, 0.9f);

		GameObject label = make("BuildNumber", ui);
		text(label);
		BuildNumberManager build = add<BuildNumberManager>(label);
		build.buildNumber = label;
		// The build label has AndroidBuildNumber "12", and its BuildNumberManager is pointed at
		// its own object.
		build.AndroidBuildNumber = "12";
		add<AnchorScript>(label).position = new Vector2(0.05f, 0.05f);

		GameObject popup = make("MessagePopup", ui);
		// The message popup is made active, so it is shown on the start menu at launch with the
		// text Welcome!.
		text(popup).text = "Welcome!";
		AppTurboMessagePopUpScript close = add<AppTurboMessagePopUpScript>(button("MessagePopupClose", popup, null));
		close.messagePopup = popup;
		buttons[close.gameObject] = close.hidePopup;
		return ui;
	}

	/// <summary>The achievements, leaderboards, share and buy buttons.</summary>
	static GameObject[] buildServiceButtons(GameObject ui)
	{
		GameObject achievements = make("AchievementsButton", ui);
		add<AchievementsButtonScript>(achievements).mesh = mesh(achievements);
		GameObject leaderboards = make("LeaderboardsButton", ui);
		add<LeaderboardsButtonScript>(leaderboards).mesh = mesh(leaderboards);
		GameObject share = make("ShareButton", ui);
		add<FacebookButtonScript>(share).mesh = mesh(share);
		GameObject buy = make("BuyButton", ui);
		add<InAppButtonScript>(buy).mesh = mesh(buy);
		// The fixed order of this array is what callers index into.
		return new[] { achievements, leaderboards, share, buy };
	}

	void buildSoundButtons(GameObject ui, musicManager music, SoundManager sound)
	{
		GameObject muteObject = make("MuteButton", ui);
		MuteButton mute = add<MuteButton>(muteObject);
		mute.meshRenderer = mesh(muteObject);
		mute.music = music;
		mute.sound = sound;
		mute.mutedMaterial = new Material("muted");
		mute.unmutedMaterial = new Material("unmuted");
		// Next song is bound directly to music.nextSong, since the music manager already exists.
		button("NextSongButton", ui, music.nextSong);
	}

	GameObject buildInGame(inGameState inGame, MoneyManager money, GameObject swipeHint)
	{
		GameObject ui = make("InGameUI", null, 0, 0, false);
		// The pause button is bound to pauseGame once PauseScript exists on it.
		PauseScript pause = add<PauseScript>(button("PauseButton", ui, null));
		buttons[pause.gameObject] = pause.pauseGame;
		GameObject count = make("MoneyCount", ui);
		text(count);
		money.inGameMoneyCount = add<DisplayMoneyCount>(count);
		money.moneyPopup = make("MoneyPopup", ui);
		text(money.moneyPopup);
		// The money popup carries Text, an Animator and moneyPopupScript on one object;
		// MoneyManager keeps a reference to it.
		add<Animator>(money.moneyPopup);
		add<moneyPopupScript>(money.moneyPopup);
		inGame.tutoAnimManager = add<TutoAnimManager>(make("TutoAnim", ui));
		inGame.tutoAnimManager.tutoAnimPrefab = swipeHint;
		return ui;
	}

	static DisplayBankCount bankCount(string name, GameObject ui)
	{
		GameObject go = make(name, ui);
		text(go);
		add<Animator>(go);
		// The game-over and shop bank counts each get their own Text and Animator through this
		// helper.
		return add<DisplayBankCount>(go);
	}

	GameObject buildGameOver(MoneyManager money)
	{
		GameObject ui = make("GameOverUI", null, 0, 0, false);
		ReplayButtonScript replay = add<ReplayButtonScript>(button("ReplayButton", ui, null));
		buttons[replay.gameObject] = replay.Replay;
		MenuButtonScript menu = add<MenuButtonScript>(button("MenuButton", ui, null));
		buttons[menu.gameObject] = menu.toMenu;
		GameObject shopButton = make("ShopButton", ui);
		add<ShopButton>(shopButton);
		SettingsScript settings = add<SettingsScript>(button("SettingsButton", ui, null));
		buttons[settings.gameObject] = settings.displaySettings;
		// Here the service buttons are made again under GameOverUI, and the returned array is not
		// used.
		buildServiceButtons(ui);
		money.inGameDisplayBankCount = bankCount("BankCount", ui);
		return ui;
	}

	void buildShop(shopState shop, MoneyManager money, HelmetManager helmetManager)
	{
		GameObject ui = make("ShopUI", null, 0, 0, false);
		shop.UIState = ui;
		add<BackButtonScript>(make("BackButton", ui));
		money.shopDisplayBankCount = bankCount("ShopBankCount", ui);

		GameObject popupObject = make("UpgradePopup", ui, 0, 0, false);
		upgradeHelmetPopup popup = add<upgradeHelmetPopup>(popupObject);
		popup.popup = make("Popup", popupObject);
		// The popup component already exists, so confirm is bound to confirmPayment directly; its
		// Image is added after button has given it a SpriteRenderer.
		GameObject confirm = button("ConfirmButton", popup.popup, popup.confirmPayment);
		popup.confirmButton = add<Image>(confirm);
		button("ClosePopupButton", popup.popup, popup.hideUpgradeHelmetPopup);
		popup.powerPicto = add<Image>(make("PowerPicto", popup.popup));
		popup.helmetTeasing = add<Image>(make("HelmetTeasing", popup.popup));
		GameObject hp = make("HelmetHp", popup.popup);
		text(hp);
		popup.helmetHp = add<DisplayHelmetHp>(hp);
		GameObject price = make("Price", popup.popup);
		text(price);
		popup.displayPrice = add<DisplayPrice>(price);
		GameObject stars = make("PopupStars", popup.popup);
		add<Image>(stars);
		// The popup's stars are given no helmet.
		popup.stars = starsOf(stars, null);
		popup.confirmSprite = new Sprite("confirm");
		popup.tooExpensiveSprite = new Sprite("tooExpensive");

		GameObject screen = make("ShopScreen", null, 0, 0, false);
		shop.stateScreen = screen;
		GameObject forgeObject = make("Forge", screen);
		ForgeAnimManager forge = add<ForgeAnimManager>(forgeObject);
		forge.bellowAnimator = add<Animator>(make("Bellow", forgeObject));
		forge.blacksmithAnimator = add<Animator>(make("Blacksmith", forgeObject));
		forge.smokeAnimator = add<Animator>(make("Smoke", forgeObject));
		forge.auraAnimator = add<Animator>(make("Aura", forgeObject));
		forge.animationTime = 1.5f;
		// The forge's blocker starts hidden.
		forge.preventRayCastBackground = make("ForgeBlocker", forgeObject, 0, 0, false);
		popup.forgeAnimManager = forge;
		GameObject forgeHelmet = make("ForgeHelmet", forgeObject);
		add<SpriteRenderer>(forgeHelmet);
		add<helmetToForge>(forgeHelmet);

		GameObject slots = make("HelmetSlots", screen);
		add<ResizeHelmets>(slots);
		Helmet[] all = { helmetManager.baseHelmet, helmetManager.goldHelmet, helmetManager.heavyHelmet, helmetManager.speedHelmet, helmetManager.antigravHelmet };
		// Slots are 4 units apart around the centre: x = i * 4 - 8 gives -8, -4, 0, 4 and 8 for
		// Base to Antigrav.
		for (int i = 0; i < all.Length; i++) buildSlot(make(all[i].helmetName + "Slot", slots, i * 4 - 8, 0), all[i], popup, forge);
	}

	static StarsHelmet starsOf(GameObject go, Helmet helmet)
	{
		StarsHelmet stars = add<StarsHelmet>(go);
		stars.helmet = helmet;
		// Star sprites run from level 0 to level 4, five in all.
		stars.level0Sprite = new Sprite("stars0"); stars.level1Sprite = new Sprite("stars1"); stars.level2Sprite = new Sprite("stars2");
		stars.level3Sprite = new Sprite("stars3"); stars.level4Sprite = new Sprite("stars4");
		return stars;
	}

	static ShopHelmet shopHelmetOf(GameObject go, Helmet helmet, string look)
	{
		add<SpriteRenderer>(go);
		ShopHelmet art = add<ShopHelmet>(go);
		art.helmet = helmet;
		// The locked look is levelM1; with look "Base" the sprites are BaseLocked and Base0 to
		// Base4, and the shadow uses BaseShadowLocked and so on.
		art.levelM1Sprite = new Sprite(look + "Locked"); art.level0Sprite = new Sprite(look + "0");
		art.level1Sprite = new Sprite(look + "1"); art.level2Sprite = new Sprite(look + "2");
		art.level3Sprite = new Sprite(look + "3"); art.level4Sprite = new Sprite(look + "4");
		return art;
	}

	static void buildSlot(GameObject slot, Helmet helmet, upgradeHelmetPopup popup, ForgeAnimManager forge)
	{
		string name = helmet.helmetName;
		GameObject buttonObject = make(name + "Button", slot);
		add<SpriteRenderer>(buttonObject);
		HelmetButtonShop shopButton = add<HelmetButtonShop>(buttonObject);
		shopButton.helmet = helmet;
		shopButton.regularButton = new Sprite("helmetButton");
		shopButton.unknownButton = new Sprite("unknownButton");

		GameObject upgradeObject = make(name + "Upgrade", slot, 0, -3);
		add<SpriteRenderer>(upgradeObject);
		// The upgrade object's 1 by 1 collider starts enabled, so tap does not refuse it; it is
		// not in buttons, so tap reaches it through pointer handlers.
		collider<BoxCollider2D>(upgradeObject, false);
		UpgradeHelmetButton upgrade = add<UpgradeHelmetButton>(upgradeObject);
		shopButton.upgradeButton = upgrade;
		upgrade.helmet = helmet;
		upgrade.buttonShop = shopButton;
		upgrade.upgradeHelmetPopup = popup;
		upgrade.upgradeSprite = new Sprite("upgrade"); upgrade.lockedSprite = new Sprite("buy");
		upgrade.maxSprite = new Sprite("max"); upgrade.unknownSprite = new Sprite("unknown");

		ShopHelmet shadow = shopHelmetOf(make(name + "Shadow", slot), helmet, name + "Shadow");
		upgrade.shopHelmet = shopHelmetOf(make(name + "Art", slot), helmet, name);
		upgrade.shopHelmet.shadow = shadow;
		upgrade.stars = starsOf(make(name + "Stars", slot, 0, -2), helmet);
		// The SpriteRenderer for the stars is added after StarsHelmet.
		add<SpriteRenderer>(upgrade.stars.gameObject);

		GameObject picto = make(name + "Picto", slot, 0, 2);
		add<SpriteRenderer>(picto);
		add<ShopPictoHelmet>(picto).helmet = helmet;
		// The picto object carries ShopPictoHelmet and PowerHelmetPicto together, with power
		// sprites such as BasePower0 to BasePower4.
		upgrade.powerPicto = add<PowerHelmetPicto>(picto);
		upgrade.powerPicto.level0Sprite = new Sprite(name + "Power0"); upgrade.powerPicto.level1Sprite = new Sprite(name + "Power1");
		upgrade.powerPicto.level2Sprite = new Sprite(name + "Power2"); upgrade.powerPicto.level3Sprite = new Sprite(name + "Power3");
		upgrade.powerPicto.level4Sprite = new Sprite(name + "Power4");

		GameObject marker = make(name + "New", slot, 1, 1);
		sprite(marker, "new");
		add<NewButton>(marker).helmet = helmet;
		GameObject highlightObject = make(name + "Highlight", slot);
		HelmetHighlight highlight = add<HelmetHighlight>(highlightObject);
		highlight.helmet = helmet;
		// The highlight sprite is a separate child that starts hidden; the highlight also gets the
		// forge manager.
		highlight.highlightSprite = make(name + "HighlightSprite", highlightObject, 0, 0, false);
		highlight.forgeAnimManager = forge;
	}
}
