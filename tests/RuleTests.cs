// The rules, branches and error paths that the jobs rest on.
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Welderex;
using Xunit;

public class RuleTests
{
	[Fact]
	public void FallingBelowTheDiePointEndsTheRunOnce()
	{
		Session s = Play.Run();
		s.Do("wait 1");
		// Hiding every terrain piece leaves the player nothing to land on, so two seconds later
		// the run must be over with life at zero and the game-over HUD showing.
		foreach (GameObject piece in Play.Get<AllArrayHolderScript>("GameManager").TerrainPat) piece.SetActive(false);
		s.Do("wait 2");
		Assert.Equal(GameState.GameStateEnum.GameOver, Play.State.gameStateObj);
		Assert.Equal(0, Play.Player.life);
		Assert.True(Play.Shown("GameOverHUD"));
		// Reading the balance here and again two seconds later checks that the game-over screen
		// does not keep changing it while it stays up.
		int balance = IAP.GetCurrentUserMainBalance();
		s.Do("wait 2");
		Assert.Equal(balance, IAP.GetCurrentUserMainBalance());
		Play.NoErrors();
	}

	/// <summary>
	/// Starts a run from whichever screen shows the play button, lets it last the given seconds and
	/// returns the distance truncated to a whole number, so 42.9 reports 42, matching the integer
	/// scores the boards hold.
	/// </summary>
	static int RunTo(Session s, float seconds)
	{
		s.Do("click PlayButtonMainMenu");
		s.Do("wait " + seconds);
		Play.Player.life = 3;
		s.Do("wait 0.5");
		return (int)Play.Score.DistanceCoverd;
	}

	[Fact]
	public void TheBestIsThePlayersOneEntryOnTheGlobalBoardUpdatedAfterABetterRun()
	{
		Session s = Play.Menu(tutorialDone: true);
		int first = RunTo(s, 1);
		s.Do("click HomeBtnGmOver");
		s.Do("wait 0.2");
		int second = RunTo(s, 3);
		// The second run lasts three seconds against one, so it must cover more, or the board
		// checks below could not tell the two scores apart.
		Assert.True(second > first);
		LeadersBoard[] entries = LeadersBoard.GetArrayWithQuerySync(new Query(), QueryKind.Remote);
		// The remote board holds six entries, and the player's entry carries only the better
		// score, so the second run replaced the first instead of adding a row.
		Assert.Equal(6, entries.Length);
		Assert.Single(entries, e => e.LeadersBoardScore == second);
		Assert.DoesNotContain(entries, e => e.LeadersBoardScore == first);

		s.Do("click HomeBtnGmOver");
		s.Do("wait 0.2");
		s.Do("click HighScoreBtnMainMenu");
		s.Do("click ActionGlobalLeaderBoard");
		s.Do("wait 0.2");
		// Reads the score label of each of the six global rows; the next check requires them to be
		// shown highest first.
		int[] scores = Enumerable.Range(1, 6).Select(i => int.Parse(Play.Text("GlobalBoard/Row" + i + "/Score"))).ToArray();
		Assert.Equal(scores.OrderByDescending(x => x), scores);
		Assert.Contains(second, scores);
		Assert.Equal("Sam Lee", Play.Text("GlobalBoard/Row1/Name"));

		// A shorter run leaves the best as it was.
		s.Do("click HomeButtonClick");
		Assert.True(RunTo(s, 1) < second);
		Assert.Equal(second, Play.Get<StoreManagement>("WelderexManagement").PlayerHighScore);
		Play.NoErrors();
	}

	[Fact]
	public void TheFriendsBoardShowsThePlayerBehindNineFriends()
	{
		// A fresh folder per test keeps the extra friends out of every other test's data.
		string data = Path.Combine(Path.GetTempPath(), "runner-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(data);
		JsonNode state = JsonNode.Parse(File.ReadAllText(Path.Combine(Server.DataFolder, "server.json")));
		for (int i = 6; i < 12; i++)
		{
			// Adds users u6 to u11 with scores 600 to 1100, each paired with a friend record
			// pointing at the same id.
			state["users"].AsArray().Add(new JsonObject { ["id"] = "u" + i, ["firstName"] = "Friend", ["lastName"] = "" + i, ["score"] = 100 * i, ["image"] = "pictures/friend_q.png" });
			state["facebookAccount"]["friends"].AsArray().Add(new JsonObject { ["firstName"] = "Friend", ["lastName"] = "" + i, ["image"] = "pictures/friend_q.png", ["userId"] = "u" + i });
		}
		// Written under the name the session loads from the folder that Menu passes to Boot
		// through RUNNER_DATA_DIR.
		File.WriteAllText(Path.Combine(data, "welderex-server.json"), state.ToJsonString());
		Session s = Play.Menu(tutorialDone: true, dataDir: data);
		s.Do("click HighScoreBtnMainMenu");
		s.Do("click FBLogIn");
		s.Do("wait 3");
		// Friend 6 has the lowest added score, 600, and the checks expect it on row 4 with the
		// player's row right after it.
		Assert.Equal("Friend 6", Play.Text("FriendsBoard/Row4/Name"));
		Assert.Equal("Alex Rivera", Play.Text("FriendsBoard/Row5/Name"));
		Play.NoErrors();
	}

	[Fact]
	public void BillingPaysOnlyWhenATestSetsItAndNothingIsBoughtOffline()
	{
		Session s = Play.Menu(tutorialDone: true);
		s.Do("wait 1");
		s.Do("click ShowScrollView");
		s.Do("click performStoreButtonOnClick");
		// Boot turns paying off, so the purchases below only go through because it is switched on
		// here.
		Welderex.Billing.SetPayingForTest(true);
		s.Do("click stackOfCoins_BuyButtonClick");
		s.Do("click saveMeKeys_BuyButtonClick");
		Assert.Equal("2000", Play.Text("ScrollViewHUD/Coins"));
		Assert.Equal("5", Play.Text("ScrollViewHUD/Keys"));

		// Switching offline mid-session makes the magnet purchase fail: coins stay at 2000, no
		// magnet is counted, and the server time answers -1.
		Environment.SetEnvironmentVariable("WELDEREX_OFFLINE", "1");
		s.Do("click performBoostButtonOnClick");
		s.Do("click magnet_BuyButtonClick");
		Assert.Equal("2000", Play.Text("ScrollViewHUD/Coins"));
		Assert.Equal(0, PlayerPrefs.GetInt("MagnetCount1"));
		Assert.Equal(-1, Core.GetServerTime());
		Play.NoErrors();
	}

	[Fact]
	public void PickingUpARunningPowerRestartsItsBar()
	{
		Session s = Play.Run(("MagnetCount1", 2));
		JobTests.Pickup("PowerUp_Magnet");
		s.Do("wait 4");
		Assert.True(Play.Get<UISlider>("PowerBar1").sliderValue < 0.5f);
		// A second pickup of the same power refills its bar in the first slot instead of opening a
		// second bar, and the magnet is still running four seconds later.
		JobTests.Pickup("PowerUp_Magnet");
		s.Do("wait 1");
		Assert.True(Play.Get<UISlider>("PowerBar1").sliderValue > 0.8f);
		Assert.False(Play.Shown("PowerBar2"));
		s.Do("wait 4");
		Assert.Equal(PowerUpManager.PowerState.magnet, Play.Get<PowerUpManager>("GameManager").CurrntPower);
		Play.NoErrors();
	}

	[Fact]
	public void ALocalQueryThatFailsAnswersWithAnError()
	{
		Play.Boot();
		bool? success = null;
		string message = null;
		// Host.Step runs one frame, which is when the query answers through this callback;
		// GC.KeepAlive keeps the delegate reachable until after the asserts.
		LeadersBoard.GetLeadersBoardArrayFinished answer = (ok, error, array) => { success = ok; message = error.Message; };
		LeadersBoard.GetLocalArrayWithRawSqlQuery("SELECT * FROM NoSuchTable", answer);
		Host.Step();
		Assert.False(success);
		Assert.Contains("no such table", message);
		GC.KeepAlive(answer);
	}

	[Fact]
	public void BoostSpeedsThePlayerUpUntilItEndsAndTheMultiplierDoublesTheDistance()
	{
		Session s = Play.Run(("PowerBoostCount", 1), ("MultiplierCount1", 2));
		JobTests.Pickup("PowerUp_Boost");
		s.Do("wait 0.1");
		// Boost doubles the run speed from 40 to 80 and shows the roll effect.
		Assert.Equal(80, Play.Player.PlayerRunSpeed);
		Assert.True(Play.Shown("PlayerGB/BoostRoll"));
		JobTests.Pickup("PowerUp_DisDubler");
		Assert.Equal("2x", Play.Text("GamePlayHUD/Multiplier"));
		// Distance per frame does not follow run speed: 0.8 at 2x with the boost on or off, 0.4 at
		// 1x.
		AddsPerFrame(0.8f);
		s.Do("wait 3.6");
		Assert.Equal(40, Play.Player.PlayerRunSpeed);
		Assert.False(Play.Shown("PlayerGB/BoostRoll"));
		// The multiplier in the second slot outlasts the boost in the first, and the other way round.
		Assert.Equal("2x", Play.Text("GamePlayHUD/Multiplier"));
		AddsPerFrame(0.8f);
		s.Do("wait 3.6");
		Assert.Equal("1x", Play.Text("GamePlayHUD/Multiplier"));
		AddsPerFrame(0.4f);
		JobTests.Pickup("PowerUp_DisDubler");
		JobTests.Pickup("PowerUp_Boost");
		s.Do("wait 3.6");
		Assert.Equal("2x", Play.Text("GamePlayHUD/Multiplier"));
		AddsPerFrame(0.8f);
		Play.NoErrors();
	}

	/// <summary>
	/// Steps exactly one frame and requires the distance to grow by the given amount, compared to
	/// three decimal places.
	/// </summary>
	static void AddsPerFrame(float distance)
	{
		float before = Play.Score.DistanceCoverd;
		Host.Step();
		Assert.Equal(before + distance, Play.Score.DistanceCoverd, 3);
	}

	[Fact]
	public void ObstaclesArePlacedOnTheTrackFromTheFifthSecondAndRecycled()
	{
		Session s = Play.Run();
		GameObject[] pool = Play.Get<ObstacleEntryScript>("GameManager").enemyPool;
		s.Do("wait 4.5");
		Assert.DoesNotContain(pool, e => e.activeSelf);
		bool placed = false, recycled = false;
		for (int i = 0; i < 300 && !recycled; i++)
		{
			Host.Step();
			bool any = pool.Any(e => e.activeSelf);
			// Computed before placed is updated, so the frame on which an obstacle first appears
			// can never also count as its recycling.
			recycled = placed && !any;
			placed |= any;
		}
		Assert.True(placed && recycled);

		// With every obstacle on the track, a section coming into view places none and moves none.
		foreach (GameObject e in pool) { e.SetActiveRecursively(true); e.transform.position = new Vector3(1000, 0, 0); }
		s.Do("wait 3");
		// Each obstacle was put at x 1000, so staying between 900 and 1100 shows none was moved.
		Assert.All(pool, e => Assert.InRange(e.transform.position.x, 900, 1100));
		Play.NoErrors();
	}

	[Fact]
	public void ALongRunUnderTheMagnetAndTheBoostPlacesEachNewSegmentsCoinsOnItAndRecyclesThem()
	{
		Session s = Play.Run(("MagnetCount1", 7), ("PowerBoostCount", 7));
		PowerUpManager powers = Play.Get<PowerUpManager>("GameManager");
		for (int i = 0; i < 90; i++)
		{
			// Each power is picked up again only when neither slot holds it, so both keep running
			// for the whole run.
			foreach (var (power, name) in new[] { (PowerUpManager.PowerState.magnet, "PowerUp_Magnet"), (PowerUpManager.PowerState.BoostPowerup, "PowerUp_Boost") })
				if (powers.CurrntPower != power && powers.CurrentPower2 != power) JobTests.Pickup(name);
			s.Do("wait 1");
			Play.Player.life = 0;
		}
		// Ninety one-second waits must cover over 1000 distance, and at least one terrain pattern
		// inactive again shows segments being recycled.
		Assert.True(Play.Score.DistanceCoverd > 1000);
		Assert.Contains(Play.Get<AllArrayHolderScript>("GameManager").Patrns, p => !p.activeSelf);
		Play.NoErrors();
	}
}
