/*
 * Drives Game.Do with the commands a player would type and checks the returned screen text and the
 * engine stub's state. xUnit builds the class anew for each test, so the constructor wipes
 * PlayerPrefs and starts a fresh ranking server, and no saved time or posted score carries over;
 * each test then loads its own scene. Parallel runs are off because the scene, input, GUI and
 * PlayerPrefs are static and shared.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {

	public GameTests () {
		PlayerPrefs.DeleteAll();
		Game.RankingUrl = new RankingServer().Url;
	}

	static int O2 () => Object.FindObjectOfType<Animator>().GetInteger("O2");

	// 50回かいて休む、をゴールまで繰り返す
	static string Swim (int pause) {
		string shown = "";
		// Runs at most 30 rounds; it stops once the first active diver reaches the goal and
		// returns the screen from the last wait.
		for (int c = 0; c < 30 && !Object.FindObjectOfType<Human>().isGoal; c++) {
			for (int i = 0; i < 50; i++) Game.Do("tap");
			shown = Game.Do("wait " + pause);
		}
		return shown;
	}

	[Fact]
	public void TheWalkerReturnsAndTheAdButtonOpensTheAdList () {
		Game.Do("scene opening");
		Transform walker = Object.FindObjectOfType<OpHuman>().transform;
		Game.Do("wait 500");
		Assert.InRange(walker.position.x, -5.1f, -4.9f);
		Game.Do("wait 510");
		Assert.InRange(walker.position.x, -0.2f, 0);
		// The reply shows the pressed scale 0.1 first, then the resting 0.135 after release.
		Assert.Equal("ad button pressed: scale 0.1\nwalker x -0.11, ad button scale 0.135", Game.Do("ad"));
		Assert.Equal(1, Object.FindObjectOfType<AppCManager>().shown);
		foreach (string slip in new[] { "scene opning", "tap", "wait x", "scroll x" })
			Assert.StartsWith("commands:", Game.Do(slip));
	}

	[Fact]
	public void PausesRefillTheO2AndTheGoalKeepsTheFasterTime () {
		Game.Do("scene game");
		for (int i = 0; i < 50; i++) Game.Do("tap");
		Human human = Object.FindObjectOfType<Human>();
		int o2 = O2();
		Assert.True(human.transform.position.y < 0.8f && o2 < 1800);
		Game.Do("wait 150");
		Assert.Equal(1f, human.transform.position.y);
		Assert.True(o2 < O2());
		// Pausing 150 frames after each 50 taps reaches the goal with the time shown as 01:19:99.
		Assert.Matches("goal True.*time 01:19:99,", Swim(150));
		string best = PlayerPrefs.GetString("HightScore");
		Assert.Equal(best, PlayerPrefs.GetString("NowScore"));
		Game.Do("scene game");
		// Longer pauses give a slower run, which keeps the old best; shorter ones beat it.
		Swim(200);
		Assert.Equal(best, PlayerPrefs.GetString("HightScore"));
		Assert.True(float.Parse(best) < float.Parse(PlayerPrefs.GetString("NowScore")));
		Game.Do("scene game");
		Swim(120);
		Assert.Equal(PlayerPrefs.GetString("NowScore"), PlayerPrefs.GetString("HightScore"));
		Assert.True(float.Parse(PlayerPrefs.GetString("HightScore")) < float.Parse(best));
	}

	[Fact]
	public void TappingWithoutPauseLightsTheBarsAndTheRetreatPlaysHuman2 () {
		Game.Do("scene game");
		Assert.StartsWith("commands:", Game.Do("ad"));
		Human human = Object.FindObjectOfType<Human>();
		int[] thresholds = { 10, 300, 600, 900, 1200, 1500 };
		string bars = "";
		for (int i = 0; i < 1000; i++) {
			string shown = Game.Do("tap");
			if (Object.FindObjectOfType<Human>() != human) break;
			bars = string.Concat(thresholds.Select(t => O2() < t ? '#' : '-'));
			Assert.Contains("bars " + bars, shown);
		}
		// "-#####" means O2 ended at 10 or above and below 300.
		Assert.Equal("-#####", bars);
		Human human2 = Object.FindObjectOfType<Human>();
		Assert.Equal("human2", human2.gameObject.name);
		// One stroke moves human2 from (0,1) to (0.10, 0.90).
		Assert.StartsWith("human2 (0.10, 0.90) dived True", Game.Do("tap"));
		Assert.Same(human2, Object.FindObjectOfType<O2Gauge>().human);
		Assert.Same(human2, Object.FindObjectOfType<TimeLanel>().human);
	}

	[Fact]
	public void AnEmptyNameIsRefusedAndThePlayerIdIsMadeOnce () {
		string window = Game.Do("scene ranking");
		Assert.StartsWith("ランキングで使用するユーザー名を入力して下さい", window);
		// An empty name leaves the window as it was and saves no Name.
		Assert.Equal(window, Game.Do("name "));
		Assert.False(PlayerPrefs.HasKey("Name"));
		Game.Do("name Taro");
		Assert.Equal("scroll 0", Game.Do("wait 1"));
		string id = PlayerPrefs.GetString("PlayerID");
		Game.Do("scene ranking");
		Assert.Equal(id, PlayerPrefs.GetString("PlayerID"));
		Assert.Equal("Taro", PlayerPrefs.GetString("Name"));
	}

	[Fact]
	public void TheBestTimeIsPostedAndListedWithTheOwnRowInOrange () {
		Game.Do("scene game");
		Swim(150);
		Game.Do("scene ranking");
		// The rival's 95.5 seconds shows as 01:35:50 and ranks below Taro's 01:19:99, because the
		// server sorts by ascending score.
		Object.FindObjectOfType<RankingManager>().SetScore("rival", "95.5", "Jiro", (ok, www) => {});
		string orange = "  " + new Color(1, 0.5f, 0) + "\n", white = "  " + new Color(1, 1, 1) + "\n";
		string list = "1位  Taro" + orange + "SCORE  01:19:99" + orange + "2位  Jiro" + white + "SCORE  01:35:50" + white;
		Assert.EndsWith(list + "scroll 0", Game.Do("name Taro"));
		Assert.Equal(list + "scroll 30", Game.Do("scroll 30"));
	}

	[Fact]
	public void WithoutABestTimeTheSceneOnlyFetchesAndTheServerCountsAndRanks () {
		PlayerPrefs.SetString("Name", "Taro");
		Game.Do("scene ranking");
		RankingManager manager = Object.FindObjectOfType<RankingManager>();
		manager.SetScore("7", "70", "Jiro", (ok, www) => {});
		manager.SetScore("8", "60", "Saburo", (ok, www) => {});
		string answer = null;
		manager.GetTotalPlayer((ok, www) => answer = www.text);
		// Nothing is posted for Taro, who has no best time, so the total is 2, and Jiro's 70 ranks
		// behind Saburo's 60.
		Assert.Equal("2", answer);
		manager.GetMyRank(7, (ok, www) => answer = ok + " " + www.text);
		Assert.Equal("True 2", answer);
	}
}
