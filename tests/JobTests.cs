// One short test a job of shared/jobs.md, through the scenes of example/ and the commands a player types.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Welderex;
using Xunit;

/// <summary>
/// Each fact drives the game through Play sessions, typed commands and Host.Step. Welderex answers
/// such as saves, queries and logins arrive on a later step, so an assert on a callback's result
/// must follow a step or a wait.
/// </summary>
public class JobTests
{
	[Fact]
	public void BootConnectsOnlineAndQuitsOfflineWithTheSessionEnded()
	{
		// Online, boot must reach the storyboard scene within one second of play.
		Session s = Play.Boot();
		Assert.True(s.RunUntil("storyboard", 1));

		s = Play.Boot(online: false);
		s.Do("wait 1");
		Assert.True(Play.Shown("/UI Root/InternetOffLabel"));
		// Session.SessionPause does nothing but write this log line, so the log is how the test
		// sees that the pause reached it.
		s.Do("pause");
		Assert.Contains("session paused", Play.Log.ToString());
		// The quit must fall between 3 s and 5 s after this boot. It has not happened after wait 1
		// plus wait 2, and it has after two more seconds.
		s.Do("wait 2");
		Assert.False(Host.quit);
		s.Do("wait 2");
		Assert.True(Host.quit);
		// Quitting leaves the boot scene loaded. The session ended line is written by
		// Session.SessionEnd, which Manager.Stop runs before Application.Quit.
		Assert.Equal("boot", Application.loadedLevelName);
		Assert.Contains("session ended", Play.Log.ToString());
		Play.NoErrors();
	}

	[Fact]
	public void IntroFadesItsImagesSortsTheStoreAndLoadsTheGame()
	{
		Session s = Play.Boot();
		s.RunUntil("storyboard", 1);
		// Times add up from the storyboard's load. The first image is fully shown at 2.2 s and
		// faded at 4.2 s, the second is faded at 6.2 s, the scene is still loaded at 8.7 s, and
		// the game scene is loaded by 9.0 s.
		s.Do("wait 2.2");
		Assert.True(Play.Get<UITexture>("Image_One").color.a > 0.99f);
		s.Do("wait 2");
		Assert.True(Play.Get<UITexture>("Image_One").color.a < 0.01f);
		s.Do("wait 2");
		Assert.True(Play.Get<UITexture>("Image_Two").color.a < 0.01f);
		// By 6.2 s the store lists are filled. VirtualGood.Catalog makes one good per listed price
		// of an upgrade, and puts the single SaveMeKeys good in the Life Savers category.
		Assert.Equal(8, WelderexStore.coinDoublers.Count);
		Assert.Equal(8, WelderexStore.doubleJumps.Count);
		Assert.Equal("BucketOfCoins", WelderexStore.pilesOfCoins.VirtualCurrencyTitle);
		Assert.Equal("Life Savers", WelderexStore.save_me_keys.VirtualGoodMainCategory.VirtualGoodCategoryName);
		s.Do("wait 2.5");
		Assert.Equal("storyboard", Application.loadedLevelName);
		s.Do("wait 0.3");
		Assert.Equal("test", Application.loadedLevelName);
		Play.NoErrors();
	}

	[Fact]
	public void MenuOpensLinksMutesShowsTheBestAndEndsOnBack()
	{
		Session s = Play.Boot();
		// This is read after the boot, and the same folder is handed to Play.Menu below, so the
		// next launch sees the prefs and data this session wrote.
		string data = Environment.GetEnvironmentVariable("RUNNER_DATA_DIR");
		// It is set before the menu scene loads, so the label can show 321 without any run having
		// been played.
		PlayerPrefs.SetInt("HighScore", 321);
		s.RunUntil("test", 15);
		// One more step after the scene loads is needed before the interstitial event is logged.
		Host.Step();
		Assert.Contains("ad: interstitial shown", Host.events);
		s.Do("wait 1.5");
		Assert.Equal("321", GameObject.Find("HighScoreLabel").GetComponent<TextMesh>().text);
		// Do returns what the click printed, so the opened link is checked in its return value.
		Assert.Contains("opened market://details?id=com.nightrunner.melrilin", s.Do("click RateThisApp"));
		Assert.Contains("opened http://moreapps.example", s.Do("click MoreApp"));
		s.Do("click CallSoundButton");
		// The sources are found once, and the second toggle is checked on these same objects.
		AudioSource[] sources = UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		Assert.True(sources.Length >= 2 && sources.All(a => a.mute));
		// The sound choice is kept in PlayerPrefs under the sound key.
		Assert.Equal("off", PlayerPrefs.GetString("sound"));
		s.Do("click CallSoundButton");
		Assert.True(sources.All(a => !a.mute));
		s.Do("click ShowScrollView");
		Assert.True(Play.Shown("ScrollViewHUD"));
		s.Do("click homeButtonOnClick");
		s.Do("click SettingButton");
		Assert.True(Play.Shown("SettingHUD"));
		s.Do("click CancelBtn");
		s.Do("wait 1.1");
		// Back on the main menu quits the game.
		s.Do("back");
		Assert.True(Host.quit);

		// The next launch shows the ad once more, and its first Play opens the tutorial.
		s = Play.Menu(dataDir: data);
		s.Do("click PlayButtonMainMenu");
		Assert.Equal("TutorialScene", Application.loadedLevelName);
		Play.NoErrors();
	}

	[Fact]
	public void TutorialStopsTimeAtEachHintAndReturnsToARun()
	{
		Session s = Play.Menu();
		s.Do("click PlayButtonMainMenu");
		// About 2.5 s into the tutorial, the first hint stops time (timeScale 0) until the
		// right-side tap.
		s.Do("wait 2.5");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Play.Shown("RightSideTutorialScreen") && Play.Shown("RightSideTutorialScreen/Sprite (finger_01)"));
		s.Do("tap right");
		Assert.Equal(1, Time.timeScale);
		// Right after the tap the player has left the ground.
		Assert.False(Play.Get<CharacterController>("PlayerTutorialGB").isGrounded);
		s.Do("wait 3");
		Assert.True(Play.Shown("LeftSideTutorialScreen") && Time.timeScale == 0);
		s.Do("hold left");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Play.Get<Renderer>("PlayerTutorialGB").enabled);
		s.Do("release");
		s.Do("wait 3");
		Assert.True(Play.Shown("Arrow") && Time.timeScale == 0);
		s.Do("tap right");
		s.Do("tap left");
		Assert.Equal(1, Time.timeScale);
		s.Do("wait 2");
		Assert.True(GameObject.Find("FrontLukaTutorial/Luka_anim").animation.IsPlaying("death"));
		s.Do("wait 3");
		Assert.True(Play.Shown("FlyingLukaTextScreen") && Time.timeScale == 0);
		s.Do("tap right");
		s.Do("tap left");
		// After the last hint, the tutorial hands back to the game scene within 10 s, and the
		// interstitial is not shown this time.
		Assert.True(s.RunUntil("test", 10));
		Assert.DoesNotContain("ad: interstitial shown", Host.events);
		s.Do("wait 0.5");
		Assert.Equal(GameState.GameStateEnum.GameStart, Play.State.gameStateObj);
		Assert.True(Play.Shown("GamePlayHUD"));
		Play.NoErrors();
	}

	[Fact]
	public void RunCarriesThePlayerAlongTheTrackWithJumpsRollsAndTheTheme()
	{
		Session s = Play.Run();
		Transform player = Play.Player.transform;
		s.Do("wait 3");
		// The run heads toward smaller x on the ground (y near 0). After 3 s the player is beyond
		// -100.
		Assert.True(player.position.x < -100 && Math.Abs(player.position.y) < 0.1f);
		// The HUD shows DistanceCoverd cut to an int by the cast, not rounded.
		Assert.Equal(((int)Play.Score.DistanceCoverd).ToString(), Play.Text("/UI Root/GamePlayHUD/Distance"));
		// The camera's x stays 0 to 10 units above the player's. Because the run heads to smaller
		// x, that keeps the camera at or behind the player.
		Assert.InRange(GameObject.Find("MyCam").transform.position.x - player.position.x, 0, 10);
		// TerrainPat holds the track pieces. The second is active early, and the first is inactive
		// 8 s later.
		GameObject[] pieces = Play.Get<AllArrayHolderScript>("GameManager").TerrainPat;
		Assert.True(pieces[1].activeSelf);
		s.Do("tap right");
		Assert.True(player.position.y > 1);
		s.Do("wait 1");
		s.Do("hold left");
		Assert.True(Play.Player.renderer.enabled && GameObject.Find("PlayerGB/RollTrailRender") != null);
		// While the roll input is held, no object tagged PlayerMeshTag is found; it is found again
		// on release.
		Assert.Null(GameObject.FindGameObjectWithTag("PlayerMeshTag"));
		s.Do("release");
		Assert.NotNull(GameObject.FindGameObjectWithTag("PlayerMeshTag"));
		s.Do("wait 4");
		Assert.False(pieces[0].activeSelf);
		Assert.True(Play.Get<Animation>("BG1")["Jungle_Layer_01_movement"].time > 0);
		s.Do("wait 4");
		// About 12 s into the run (3 + 1 + 4 + 4), the snow particles show.
		Assert.True(Play.Shown("SnowParticle"));
		Play.NoErrors();
	}

	[Fact]
	public void CoinsCountWithSoundAndFlashAndPickupsStartTheirPower()
	{
		Session s = Play.Run();
		// The wait's printed output is kept, so the coin sound can be found in it.
		string seen = s.Do("wait 3");
		Assert.True(Play.Score.totalCoinCollect > 0);
		Assert.Contains("sound coin", seen);
		Assert.Equal(Play.Score.totalCoinCollect.ToString(), Play.Text("/UI Root/GamePlayHUD/CoinCount"));

		// Under the coin doubler a coin counts two and plays no coin sound; its flash shows.
		GameObject coin = GameObject.FindGameObjectsWithTag("Coins").First(c => c.transform.position.x < Play.Player.transform.position.x - 30);
		// The power is set directly, with no pickup, so only the doubler's counting is under test.
		Play.Get<PowerUpManager>("GameManager").CurrntPower = PowerUpManager.PowerState.CoinDubler;
		int before = Play.Score.totalCoinCollect;
		coin.transform.position = Play.Player.transform.position + new Vector3(0, 3, 0);
		Host.Step();
		Assert.Equal(before + 2, Play.Score.totalCoinCollect);
		Assert.False(coin.activeSelf);
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("FlashFX"));

		Pickup("PowerUp_Magnet");
		Assert.True(Play.Player.ActivateMagnet);
		Assert.Contains("sound power", s.Do("wait 0.1"));

		// Of two pickups close together, each hides its own flash 0.2 s later.
		GameObject[] first = GameObject.FindGameObjectsWithTag("PowerFlashFX");
		Pickup("PowerUp_CoinDubler");
		GameObject second = GameObject.FindGameObjectsWithTag("PowerFlashFX").Except(first).Single();
		// By this check the first flash is older than 0.2 s (the 0.1 s wait, a step, and 0.13 s),
		// while the second is about 0.13 s old. So only the second may still be active.
		s.Do("wait 0.13");
		Assert.True(second.activeSelf && !first.Any(f => f.activeSelf));
		Play.NoErrors();
	}

	/// <summary>
	/// Takes an inactive pooled power-up of this name, so none already on the track is moved. It
	/// turns the power-up on, places it 3 units above the player, and steps once so it is
	/// collected.
	/// </summary>
	public static void Pickup(string name)
	{
		GameObject power = Play.Get<AllArrayHolderScript>("GameManager").PowerUp.First(p => p.name == name && !p.activeSelf);
		power.SetActiveRecursively(true);
		power.transform.position = Play.Player.transform.position + new Vector3(0, 3, 0);
		Host.Step();
	}

	[Fact]
	public void PowerUpsRunInTwoBarsThatGlowNearTheirEndAndTheRunSpeedsUp()
	{
		Session s = Play.Run(("MagnetCount1", 2), ("CoinDoublerCount2", 2), ("DoubleJumpCount", 2));
		PowerUpManager powers = Play.Get<PowerUpManager>("GameManager");
		Pickup("PowerUp_Magnet");
		Pickup("PowerUp_CoinDubler");
		// The first pickup takes slot 1; the second, picked up while slot 1 is busy, goes to slot
		// 2.
		Assert.Equal(PowerUpManager.PowerState.magnet, powers.CurrntPower);
		Assert.Equal(PowerUpManager.PowerState.CoinDubler, powers.CurrentPower2);
		Assert.Equal("megnetpower_icon", Play.Get<UISprite>("PowerIcon1").spriteName);
		Assert.True(Play.Shown("PowerBar1") && Play.Shown("PowerBar2"));
		Assert.False(Play.Shown("PowerGlow1"));
		s.Do("wait 5.6");
		Assert.True(Play.Shown("PowerGlow1"));
		Assert.True(Play.Get<UISlider>("PowerBar1").sliderValue < 0.3f);
		s.Do("wait 1.6");
		Assert.Equal(PowerUpManager.PowerState.none, powers.CurrntPower);
		Assert.False(Play.Shown("PowerBar1") || Play.Player.ActivateMagnet);
		// The speed is 40 once the first power is over at 7.2 s, and 45 at 9.7 s (5.6 + 1.6 +
		// 2.5).
		Assert.Equal(40, Play.Player.playerRunSpeed);
		s.Do("wait 2.5");
		Assert.Equal(45, Play.Player.playerRunSpeed);

		Pickup("PowerUp_DubleJump");
		s.Do("tap right");
		s.Do("wait 0.2");
		float height = Play.Player.transform.position.y;
		s.Do("tap right");
		s.Do("wait 0.2");
		// The second right tap, 0.2 s into the first jump, must lift the player higher.
		Assert.True(Play.Player.transform.position.y > height);
		Assert.Equal("KidDubleJumpRoll", Play.Player.transform.FindChild("KidDubleJumpRoll").GetComponent<PackedSprite>().playing);
		Play.NoErrors();
	}

	/// <summary>
	/// Takes the named enemy from the pool and activates it on the ground, the given number of
	/// units to smaller x than the player, which is in front of the player on this track. It is not
	/// moved again.
	/// </summary>
	static GameObject Place(string enemy, float ahead)
	{
		GameObject o = Play.Get<ObstacleEntryScript>("GameManager").enemyPool.First(e => e.name == enemy);
		o.SetActiveRecursively(true);
		o.transform.position = new Vector3(Play.Player.transform.position.x - ahead, 0, 0);
		return o;
	}

	[Fact]
	public void HitsCostHeadsAndFlickerStompsScoreAndTheThirdHitEndsTheRun()
	{
		Session s = Play.Run();
		s.Do("wait 0.5");
		Place("barricade_new", 6);
		s.Do("wait 0.3");
		// One hit sets life to 1 and leaves two heads in the report, and controls stay off while
		// the hit lasts.
		Assert.Equal(1, Play.Player.life);
		Assert.Contains("heads=2", s.Report());
		Assert.False(Play.Player.AllowControls);
		Renderer mesh = GameObject.FindGameObjectWithTag("PlayerMeshTag").renderer;
		bool flickered = false;
		// Over 30 frames the mesh must be off at least once, since a single check could land on a
		// frame where it is on.
		for (int i = 0; i < 30; i++) { Host.Step(); flickered |= !mesh.enabled; }
		Assert.True(flickered);
		s.Do("wait 2");
		Assert.True(Play.Player.AllowControls && !Play.Player.hitwithObstacle && mesh.enabled);

		// A jump that comes down on an enemy's head stomps it for 50.
		float distance = Play.Score.DistanceCoverd;
		// The jump starts before the enemy is placed 27 units ahead. DistanceCoverd also grows
		// with the run over the 0.6 s, so the check is at least distance + 50.
		s.Do("tap right");
		GameObject front = Place("Luka_front", 27);
		s.Do("wait 0.6");
		Assert.True(Play.Score.DistanceCoverd >= distance + 50);
		Assert.True(front.transform.FindChild("Luka_anim").animation.IsPlaying("death"));

		// With the shield on, a stone is smashed; the third hit ends the run.
		Play.Player.ActivateTornado = true;
		// ActivateTornado is set directly. It is cleared again before the wait, so the later hit
		// is not blocked.
		GameObject stone = Place("Obstacle_stoneEnd", 6);
		s.Do("wait 0.3");
		Assert.True(stone.animation.IsPlaying("hit"));
		Play.Player.ActivateTornado = false;
		s.Do("wait 2");
		Assert.False(stone.activeSelf);
		// With life at 2, this barricade is the third hit.
		Play.Player.life = 2;
		Place("barricade_small", 6);
		s.Do("wait 0.3");
		Assert.Equal(GameState.GameStateEnum.GameOver, Play.State.gameStateObj);
		Play.NoErrors();
	}

	[Fact]
	public void GameOverCreditsTheCoinsSavesTheBestAndPlaysAgain()
	{
		Session s = Play.Run();
		// This is the balance before the run. At game over, the run's coins are added to it, both
		// on the HUD and in the profile's balance.
		int balance = IAP.GetCurrentUserMainBalance();
		s.Do("wait 3");
		// Setting life to 3 ends the run within 0.5 s with no further hit.
		Play.Player.life = 3;
		s.Do("wait 0.5");
		int coins = Play.Score.totalCoinCollect, distance = (int)Play.Score.DistanceCoverd;
		Assert.True(Play.Shown("GameOverHUD") && !Play.Shown("GamePlayHUD"));
		Assert.Equal(distance.ToString(), Play.Text("/UI Root/GameOverHUD/Distance"));
		Assert.Equal((balance + coins).ToString(), Play.Text("/UI Root/GameOverHUD/CoinTotal"));
		Assert.Equal(balance + coins, IAP.GetCurrentUserMainBalance());
		Assert.Equal(distance, PlayerPrefs.GetInt("HighScore"));
		Assert.Equal(distance, User.GetCurrentUser().UserScore);
		// Query wraps WelderexQuery, which matches every entry, so this searches the whole board
		// for the run's score.
		Assert.Contains(LeadersBoard.GetArrayWithQuerySync(new Query(), QueryKind.Remote), e => e.LeadersBoardScore == distance);
		Assert.True(Play.Shown("GameOverHUD/LogInPrompt/LogInImage"));
		s.Do("click LogIn");
		s.Do("wait 1.5");
		Assert.Equal("Maya Okafor", Play.Text("/UI Root/GameOverHUD/FriendsBoard/Row1/Name"));
		s.Do("click ShopBtnGmOver");
		Assert.True(Play.Shown("ScrollViewHUD") && !Play.Shown("GameOverHUD"));
		s.Do("back");
		Assert.True(Play.Shown("GameOverHUD"));
		// Leaving the shop spends nothing, so the balance is still the credited total.
		Assert.Equal(balance + coins, IAP.GetCurrentUserMainBalance());
		s.Do("click PlayBtnGmOver");
		s.Do("wait 0.1");
		Assert.Equal(GameState.GameStateEnum.GameStart, Play.State.gameStateObj);
		Assert.True(Play.Shown("GamePlayHUD"));
		Play.NoErrors();
	}

	[Fact]
	public void PauseStopsTimeResumesRestartsAndComesOnWhenTheAppLeaves()
	{
		Session s = Play.Run();
		s.Do("wait 1");
		s.Do("click GamePauseHUD");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Play.Shown("GamePauseHUD"));
		float x = Play.Player.transform.position.x;
		s.Do("wait 1");
		// With timeScale at 0, the player's x stays the same over a whole second.
		Assert.Equal(x, Play.Player.transform.position.x);
		s.Do("click ResumeBtnGmPause");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Play.Shown("GamePauseHUD"));
		// The app-leaving event opens the pause panel and stops time, as the pause button does.
		s.Do("pause");
		Assert.True(Play.Shown("GamePauseHUD") && Time.timeScale == 0);
		s.Do("resume");
		// Restart is clicked on the panel that the pause event opened, and it starts a new run at
		// normal speed.
		s.Do("click RestartBtnGmPause");
		s.Do("wait 0.1");
		Assert.Equal(GameState.GameStateEnum.GameStart, Play.State.gameStateObj);
		Assert.Equal(1, Time.timeScale);
		s.Do("click GamePauseHUD");
		s.Do("click HomeBtnGmPause");
		s.Do("wait 0.1");
		Assert.True(Play.Shown("MainMenuHUD"));
		Assert.Equal(GameState.GameStateEnum.None, Play.State.gameStateObj);
		Play.NoErrors();
	}

	[Fact]
	public void ShopSellsUpgradesForCoinsAndSendsPacksToBillingWhichAnswersUnpaid()
	{
		Session s = Play.Menu(tutorialDone: true);
		// Kept for the second Play.Menu below, which must see the levels and the like from this
		// launch.
		string data = Environment.GetEnvironmentVariable("RUNNER_DATA_DIR");
		s.Do("wait 1");
		s.Do("click ShowScrollView");
		// One buy at 250 leaves 750, so the menu starts with 1000 coins. The next level costs 500.
		Assert.Equal("250", Play.Text("coinDoubler/Price"));
		s.Do("click coinDoubler_BuyButtonClick");
		Assert.Equal("750", Play.Text("ScrollViewHUD/Coins"));
		Assert.Equal("500", Play.Text("coinDoubler/Price"));
		Assert.Equal(0.14f, Play.Get<UISlider>("coinDoubler/Level").sliderValue);
		Assert.Equal(3.5f, Play.Get<PowerUpManager>("GameManager").PowerTimeCoindubler);
		s.Do("click doubleJump_BuyButtonClick");
		s.Do("click doubleJump_BuyButtonClick");
		Assert.Equal("350", Play.Text("ScrollViewHUD/Coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("DoubleJumpCount"));

		s.Do("click performStoreButtonOnClick");
		Assert.True(Play.Shown("StoreGrid") && !Play.Shown("BoostGrid"));
		// Both items go through Billing, which approves only after SetPayingForTest(true).
		// Otherwise the purchase returns NotApproved, so the coins stay at 350 and the keys at 0.
		s.Do("click stackOfCoins_BuyButtonClick");
		s.Do("click saveMeKeys_BuyButtonClick");
		Assert.Equal("350", Play.Text("ScrollViewHUD/Coins"));
		Assert.Equal("0", Play.Text("ScrollViewHUD/Keys"));

		s.Do("click performEarnCoinButtonOnClick");
		Assert.Contains("opened https://twitter.com/MelriLin", s.Do("click twitter_LikeButtonClick"));
		Assert.Contains("opened https://fanpage.example", s.Do("click facebook_LikeButtonClick"));
		// The like rewards together raise the coins by 500, from 350 to 850, and the like panel
		// hides once used.
		Assert.Equal("850", Play.Text("ScrollViewHUD/Coins"));
		Assert.False(Play.Shown("FacebookLike"));
		s.Do("back");
		Assert.True(Play.Shown("MainMenuHUD") && !Play.Shown("ScrollViewHUD"));

		// The levels and the like are remembered at the next launch.
		s = Play.Menu(dataDir: data);
		s.Do("wait 1");
		s.Do("click ShowScrollView");
		Assert.Equal("500", Play.Text("coinDoubler/Price"));
		s.Do("click performEarnCoinButtonOnClick");
		Assert.False(Play.Shown("FacebookLike"));
		Play.NoErrors();
	}

	[Fact]
	public void LeaderboardsShowFriendsAfterLoginAndTheGlobalBest()
	{
		Session s = Play.Menu(tutorialDone: true);
		PlayerPrefs.SetInt("HighScore", 0);
		s.Do("click HighScoreBtnMainMenu");
		Assert.True(Play.Shown("LeaderBoardHUD/LogInPrompt/LogInImage"));

		// Offline, the login fails and the reconnect prompt shows; try again once back online.
		Environment.SetEnvironmentVariable("WELDEREX_OFFLINE", "1");
		// While WELDEREX_OFFLINE is 1, Server.Reachable is false, so the login's server request
		// answers with the 503 Unreachable error.
		s.Do("click FBLogIn");
		s.Do("wait 0.2");
		Assert.True(Play.Shown("LeaderBoardHUD/LogInPrompt/TryToReconnect"));
		// The variable is process-wide, so it must be cleared before anything that needs the
		// server.
		Environment.SetEnvironmentVariable("WELDEREX_OFFLINE", null);
		s.Do("click TryAgain");
		s.Do("wait 3");
		Assert.Equal("Maya Okafor", Play.Text("LeaderBoardHUD/FriendsBoard/Row1/Name"));
		Assert.Equal("2400", Play.Text("LeaderBoardHUD/FriendsBoard/Row1/Score"));
		// A long name is cut short and ends in two dots.
		Assert.Equal("Jonathan Fairw..", Play.Text("LeaderBoardHUD/FriendsBoard/Row3/Name"));
		Assert.Equal("Alex Rivera", Play.Text("LeaderBoardHUD/FriendsBoard/Row4/Name"));
		// Row 5 stays empty, so the friends board holds four rows here.
		Assert.Equal("", Play.Text("LeaderBoardHUD/FriendsBoard/Row5/Name"));
		// Non-empty texture data shows that the picture's bytes were loaded.
		Assert.True(((Texture2D)Play.Get<UITexture>("LeaderBoardHUD/FriendsBoard/Row1/Picture").mainTexture).data.Length > 0);

		s.Do("click ActionGlobalLeaderBoard");
		s.Do("wait 0.2");
		Assert.Equal("Sam Lee", Play.Text("LeaderBoardHUD/GlobalBoard/Row1/Name"));
		Assert.Equal("3100", Play.Text("LeaderBoardHUD/GlobalBoard/Row1/Score"));
		Assert.Equal("Kim Park", Play.Text("LeaderBoardHUD/GlobalBoard/Row5/Name"));
		s.Do("click HomeButtonClick");
		Assert.True(Play.Shown("MainMenuHUD") && !Play.Shown("LeaderBoardHUD"));
		Play.NoErrors();

		// At the next launch the friend search fails offline; once back online the board's own search runs.
		s = Play.Boot(true, Environment.GetEnvironmentVariable("RUNNER_DATA_DIR"));
		s.RunUntil("storyboard", 1);
		s.Do("wait 1");
		// The server is off from a second after the storyboard until the menu has run a second.
		// The board opened after that must still fill its rows.
		Environment.SetEnvironmentVariable("WELDEREX_OFFLINE", "1");
		s.RunUntil("test", 15);
		s.Do("wait 1");
		Environment.SetEnvironmentVariable("WELDEREX_OFFLINE", null);
		s.Do("click HighScoreBtnMainMenu");
		s.Do("wait 3");
		Assert.Equal("Maya Okafor", Play.Text("LeaderBoardHUD/FriendsBoard/Row1/Name"));
		Play.NoErrors();
	}

	[Fact]
	public void SettingsToggleSoundRemindersAndNotificationsAndOpenThePrivacyPage()
	{
		Session s = Play.Menu(tutorialDone: true);
		string data = Environment.GetEnvironmentVariable("RUNNER_DATA_DIR");
		s.Do("click SettingButton");
		s.Do("click SoundButton");
		Assert.Equal("Sound Off", Play.Text("SettingHUD/SoundButton/Sound_Label"));
		Assert.True((UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)) as AudioSource[]).All(a => a.mute));
		s.Do("click ReminderBtn");
		Assert.Equal("Reminder Off", Play.Text("ReminderButton/Reminder_Label"));
		s.Do("click NotificationBtn");
		Assert.Equal("Notification Off", Play.Text("NotificationButton/Notification_Label"));
		Assert.Contains("opened http://gamestudio.example/unity/policy.html", s.Do("click PrivacyBtn"));
		s.Do("click CancelBtn");
		Assert.True(Play.Shown("MainMenuHUD") && !Play.Shown("SettingHUD"));

		s = Play.Menu(dataDir: data);
		// With the same data folder, the stored sound choice mutes every source at launch.
		Assert.True((UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)) as AudioSource[]).All(a => a.mute));
		Play.NoErrors();
	}

	/// <summary>Hands the native side a callback that nothing else keeps.</summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	static void Fetch(string id, Action<LeadersBoard> got) { LeadersBoard.GetById(id, QueryKind.Remote, (ok, error, ptr) => got(new LeadersBoard(ptr))); }

	[Fact]
	public void LeaderboardEntriesAreSavedFetchedQueriedIncreasedUploadedAndDeleted()
	{
		Play.Boot();
		// A new entry has no ID, and its first save gives it one on the server.
		LeadersBoard board = new LeadersBoard();
		board.LeadersBoardScore = 4200;
		board.LeadersBoardForeignKey = User.GetCurrentUser();
		string id = null;
		board.Save((ok, error, itemID, action) => id = itemID);
		// The save is answered on the next step, not inside Save.
		Assert.Null(id);
		Host.Step();
		Assert.NotNull(id);

		LeadersBoard fetched = null;
		LeadersBoard.GetLeadersBoardFinished got = (ok, error, ptr) => fetched = ok ? new LeadersBoard(ptr) : null;
		// Fetch has returned before the collection, so its delegate is reachable only from what
		// GetById kept. The step below checks that the answer still arrives.
		Fetch(id, entry => fetched = entry);
		GC.Collect();
		GC.WaitForPendingFinalizers();
		Host.Step();
		Assert.Equal(4200, fetched.LeadersBoardScore);
		Assert.True(fetched.LeadersBoardLastUpdate > new DateTime(2020, 1, 1));

		// Six includes the entry saved above, since a plain Query matches every entry.
		Assert.Equal(6, LeadersBoard.GetArrayWithQuerySync(new Query(), QueryKind.Remote).Length);
		LeadersBoard[] all = null;
		LeadersBoard.GetLeadersBoardArrayFinished gotAll = (ok, error, array) => all = LeadersBoard.GetLeadersBoardArray(array);
		LeadersBoard.GetArrayWithQuery(new Query(), QueryKind.Remote, gotAll);
		Host.Step();
		Assert.Equal(6, all.Length);
		// The SQL runs on a local table refilled from every entry, and only its LeadersBoardID
		// column is read back, so the query must select that column. Rows come back in the SQL's
		// order, here highest score first.
		LeadersBoard.GetLocalArrayWithRawSqlQuery("SELECT * FROM LeadersBoard WHERE LeadersBoardScore > 2000 ORDER BY LeadersBoardScore DESC", gotAll);
		Host.Step();
		// The new 4200 entry leads, above the board's other entries over 2000.
		Assert.Equal(new[] { 4200, 3100, 2400 }, all.Select(e => e.LeadersBoardScore));

		// IncreaseField adds 10 to the fetched copy, and the save stores it, so 4200 + 10 = 4210
		// after the step.
		fetched.IncreaseField(Fields.LeadersBoardScore, 10);
		fetched.Save((ok, error, itemID, action) => { });
		string file = null;
		// UploadFile answers with the written file's path as itemID, which is read back below.
		fetched.UploadFile(new byte[] { 1, 2, 3 }, Fields.LeadersBoardFile, AMAZON_FILE_TYPES.Image, "png", (ok, error, itemID, action) => file = itemID);
		Host.Step();
		Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(file));
		Assert.Equal(4210, LeadersBoard.GetArrayWithQuerySync(new Query(), QueryKind.Remote).Single(e => e.LeadersBoardID == id).LeadersBoardScore);
		// The count is still six: saving an entry that already has an ID replaces the stored one
		// instead of adding another.
		Assert.Equal(6, LeadersBoard.GetArrayWithQuerySync(new Query(), QueryKind.Remote).Length);

		bool deleted = false;
		fetched.Delete((ok, error, itemID, action) => deleted = ok);
		Host.Step();
		Assert.True(deleted);
		// got sets fetched to null when the answer is not ok, as it is for the deleted ID.
		LeadersBoard.GetById(id, QueryKind.Remote, got);
		Host.Step();
		Assert.Null(fetched);
		// Keeps gotAll reachable through the steps that answer the two array queries it was handed
		// to.
		GC.KeepAlive(gotAll);
	}

	[Fact]
	public void ComponentsNoSceneUsesDoWhatTheirCodeSays()
	{
		Session s = Play.Boot();
		// Scenes are registered here by name and built on LoadLevel; two steps let their
		// components start.
		Host.scenes["loading"] = () => new GameObject("Loader").AddComponent<LoadingSetup>();
		Host.scenes["parts"] = () =>
		{
			Camera source = new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
			GameObject viewport = new GameObject("Viewport");
			viewport.AddComponent<Camera>();
			UIViewport ui = viewport.AddComponent<UIViewport>();
			ui.sourceCamera = source;
			ui.topLeft = new GameObject("TopLeft").transform;
			ui.bottomRight = new GameObject("BottomRight").transform;
			ui.topLeft.position = new Vector3(-25, 15, 0);
			ui.bottomRight.position = new Vector3(25, -15, 0);
			new GameObject("Bar").AddComponent<UISlider>().gameObject.AddComponent<ProgressBarScript>();
			new GameObject("Board").AddComponent<TextMesh>().gameObject.AddComponent<BoardTest>();
			new GameObject("Total").AddComponent<TotalScript>();
		};
		Application.LoadLevel("parts");
		Host.Step();
		Host.Step();
		Rect rect = Play.Get<Camera>("Viewport").rect;
		// The third argument rounds both values to three decimals before comparing.
		Assert.Equal(0.25f, rect.x, 3);
		Assert.Equal(0.5f, rect.height, 3);
		Assert.Equal(0.2f, Play.Get<UISlider>("Bar").sliderValue);
		s.Do("hold right");
		Assert.Equal("Hi", Play.Get<TextMesh>("Board").text);
		s.Do("back");
		Assert.True(Host.quit);

		Play.Boot();
		Application.LoadLevel("loading");
		Host.Step();
		Host.Step();
		// The loading scene's setup moves on to the game scene within two steps.
		Assert.Equal("test", Application.loadedLevelName);
	}
}
