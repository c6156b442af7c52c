/*
 * Drives the game through Host.Do command strings ("click", "touch", "fire", "release", "wait",
 * "key") and checks the results in Engine.level, the GUI.drawn text, the game scripts' static
 * fields and PlayerPrefs. The tests share this static state, so parallel runs are turned off and
 * the constructor resets it before each test. WaitFor steps game time until a condition holds.
 * Clay finds a visible clay, and Shoot leads a target, turns it into a screen point through the
 * scene's camera, and fires there.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the host's levels with the host's commands, as a player types them.
public class GameTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this reset runs before every test and no test
	/// sees another's prefs, random sequence, touches or quit flag.
	/// </summary>
	public GameTests()
	{
		// A fresh temp file means saved scores and options never carry over between tests.
		PlayerPrefs.path = Path.GetTempFileName();
		UnityEngine.Random.seed = 1;
		Input.touches.Clear();
		Engine.quit = false;
		// A local address that no test serves by default, which
		// HighScoresKeepLoadingWithoutAServer depends on.
		Environment.SetEnvironmentVariable("SCORE_URL", "http://127.0.0.1:9/hiscores.txt");
		Levels.Register();
		Engine.Load(0);
	}

	/// <summary>
	/// Stops at the first command Host.Do rejects, with that command as the failure message.
	/// </summary>
	static void Do(params string[] commands)
	{
		foreach (var command in commands) Assert.True(Host.Do(command), command);
	}

	/// <summary>
	/// t grows by Time.deltaTime on each loop while each loop waits 0.02 s, so the limit counts
	/// game seconds only when the two agree.
	/// </summary>
	static void WaitFor(Func<bool> done, float seconds = 10)
	{
		for (float t = 0; !done(); t += Time.deltaTime)
		{
			Assert.True(t < seconds, "timed out");
			Do("wait 0.02");
		}
	}

	/// <summary>
	/// Returns null when no clone has its renderer on, which is what the WaitFor calls poll for.
	/// </summary>
	static GameObject Clay() => Engine.objects.FirstOrDefault(g => g.name == "clay(Clone)" && g.GetComponent<Renderer>().enabled);

	// Aims where the target will be when the shot goes off, two frames on, then fires.
	static void Shoot(GameObject target)
	{
		var body = target.GetComponent<Rigidbody>();
		// With a velocity of (5,0,0) and a deltaTime of 0.02, the aim point lies 0.2 further along
		// x.
		var at = target.transform.position + (body == null ? Vector3.zero : body.velocity * (2 * Time.deltaTime));
		var p = Engine.objects.Select(g => g.GetComponent<Camera>()).First(c => c != null).WorldToScreenPoint(at);
		// Invariant formatting keeps '.' as the decimal point whatever the culture, so the touch
		// command parses.
		Do(FormattableString.Invariant($"touch {p.x} {p.y}"), "fire", "release");
	}

	[Fact]
	public void MainMenuLeadsToEachModeAndExitQuits()
	{
		// Each pair holds a menu path and the level it should load, and '|' splits the path into
		// nested clicks.
		foreach (var (path, level) in new[] { ("Practice", 5), ("Arcade", 3), ("Simulation|Play Skeet", 1), ("Simulation|Play DTL", 2) })
		{
			Engine.Load(0);
			Do("click New Game");
			Do(path.Split('|').Select(p => "click " + p).ToArray());
			Assert.Equal(level, Engine.level);
		}
		Engine.Load(0);
		Do("click New Game", "click Back", "click Exit");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void OptionsAreSavedOnBackAndReadAtTheNextStart()
	{
		Do("click Options", "click Show Crosshair");
		Assert.Equal(0, aim.crosshair);
		Do("click Show FPS", "click Sound", "click Back");
		// These statics are overwritten after Back, so the checks below pass only if the next
		// start reads the saved values instead of what is left in memory.
		aim.crosshair = 0.5f;
		mainMenu.showFPS = false;
		mainMenu.sound = true;
		Engine.Load(0);
		Do("click Options");
		Assert.Equal(new[] { "Toggle [ ]: Show Crosshair", "Toggle [x]: Show FPS", "Toggle [ ]: Sound" }, GUI.drawn.Where(d => d.StartsWith("Toggle")));
		Assert.Equal(0, aim.crosshair);
	}

	[Fact]
	public void FpsCounterShowsFramesPerSecondWhenSwitchedOn()
	{
		mainMenu.showFPS = false;
		Do("click Options", "wait 1");
		Assert.Equal("", GameObject.Find("fps").GetComponent<GUIText>().text);
		Do("click Show FPS", "wait 1");
		// The counter reads "50.00" after one second with the option on.
		Assert.Equal("50.00", GameObject.Find("fps").GetComponent<GUIText>().text);
	}

	[Fact]
	public void HighScoresShowLocalBestsAndTheFirstTenOnlineRows()
	{
		var file = Path.Combine(AppContext.BaseDirectory, "../../../../stubs/hiscores.txt");
		var rows = File.ReadAllLines(file).Where(r => !r.StartsWith("#")).ToArray();
		// Binding port 0 picks a free port, and stopping the listener hands that port to the
		// HttpListener.
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		using var server = new HttpListener();
		server.Prefixes.Add($"http://127.0.0.1:{port}/");
		server.Start();
		// Answers exactly one request with the file's bytes, then closes.
		Task.Run(() =>
		{
			var context = server.GetContext();
			context.Response.OutputStream.Write(File.ReadAllBytes(file));
			context.Response.Close();
		});
		Environment.SetEnvironmentVariable("SCORE_URL", $"http://127.0.0.1:{port}/hiscores.txt");
		PlayerPrefs.SetInt("Arcade", 42);
		PlayerPrefs.SetInt("DTL2", 7);
		PlayerPrefs.SetInt("Skeet1", 20);
		Engine.Load(0);
		Do("click High Scores");
		Assert.Contains("Label: LOADING...", GUI.drawn);
		// The download runs off the game loop, so real sleeps give it time while "wait" steps the
		// game, for up to 500 tries.
		for (int i = 0; i < 500 && !GUI.drawn.Contains("Label: 1."); i++)
		{
			Thread.Sleep(10);
			Do("wait 0.02");
		}
		Assert.Contains("Box: 42", GUI.drawn);
		var shown = GUI.drawn.SkipWhile(d => d != "Label: 1.").Where(d => d.StartsWith("Label: ")).Select(d => d.Substring(7)).ToArray();
		// Each of the first ten rows becomes its rank and then its comma fields, so a first row
		// "a,b" gives "1.", "a", "b".
		Assert.Equal(rows.Take(10).SelectMany((r, i) => new[] { i + 1 + "." }.Concat(r.Split(','))), shown);
		Do("click DTL");
		Assert.Contains("Box: 7/75", GUI.drawn);
		Do("click Skeet");
		Assert.Contains("Box: 20/25", GUI.drawn);
	}

	[Fact]
	public void HighScoresKeepLoadingWithoutAServer()
	{
		Do("click High Scores", "wait 1");
		// The real sleep gives a background request time to finish, yet the screen must still say
		// LOADING.
		Thread.Sleep(500);
		Do("wait 0.1");
		Assert.Contains("Label: LOADING...", GUI.drawn);
	}

	[Fact]
	public void MiniGamesLoadTheCrowHuntOnlyOnceUnlocked()
	{
		Do("click New Game", "click Mini Games", "touch 400 240", "release");
		Assert.Contains("Label: lockedImage Score 18 playing Skeet on hard", GUI.drawn);
		Assert.Equal(0, Engine.level);
		// A best of 19 on hard Skeet unlocks the hunt, where 18 kept it locked.
		PlayerPrefs.SetInt("Skeet2", 19);
		Engine.Load(0);
		Do("click New Game", "click Mini Games", "touch 400 240", "release");
		Assert.Equal(4, Engine.level);
	}

	[Fact]
	public void PracticeCountsHitsAndEndsAfterThirtySeconds()
	{
		Engine.Load(5);
		Do("click Start");
		WaitFor(() => Clay() != null);
		Shoot(Clay());
		Assert.Equal(1, practice.totalClays);
		Do("wait 28");
		Assert.DoesNotContain("Label: Your score 1", GUI.drawn);
		// 28 and then 4 more seconds bracket the thirty-second end.
		Do("wait 4");
		Assert.Contains("Label: Your score 1", GUI.drawn);
	}

	[Fact]
	public void AimTakesNoShotWithAnEmptyGunWhileAimOnlyOrAtTheGround()
	{
		Engine.Load(5);
		Do("click Start");
		WaitFor(() => Clay() != null);
		aim.aimOnly = true;
		Shoot(Clay());
		aim.aimOnly = false;
		ammoScript.ammo = 0;
		// With an empty gun the shot uses no round, so ammo stays at 0.
		Shoot(Clay());
		Assert.Equal(0, ammoScript.ammo);
		ammoScript.ammo = 5;
		// y = 5 is near the bottom edge, so the shot goes at the ground: it costs a round but
		// scores no clay.
		Do("touch 400 5", "fire");
		Assert.Equal(4, ammoScript.ammo);
		Assert.Equal(0, practice.totalClays);
	}

	[Fact]
	public void ArcadeLosesLivesRisesLevelsAndEndsKeepingTheBest()
	{
		Engine.Load(3);
		var round = GameObject.Find("GameScript").GetComponent<arcade>();
		Do("click Start");
		WaitFor(() => Clay() != null);
		var shot = Clay();
		Shoot(shot);
		Assert.Equal(9, round.countDown);
		Assert.DoesNotContain(shot, Engine.objects);
		WaitFor(() => round.lives < 5);
		Assert.Equal(4, round.lives);
		// With countDown at 1, the next hit raises the level.
		round.countDown = 1;
		WaitFor(() => Clay() != null);
		Shoot(Clay());
		Assert.Equal(2, arcade.level);
		Do("click Pull");
		// At the next level, two fingers resting on Pull in one step launch one clay, not one a finger.
		round.countDown = 0;
		WaitFor(() => arcade.level == 3 && !Engine.objects.Any(g => g.name == "clay(Clone)"));
		Do("touch 400 405", "fire", "release");
		Assert.Single(Engine.objects, g => g.name == "clay(Clone)");
		round.lives = 1;
		WaitFor(() => GUI.drawn.Contains("Button: Restart"));
		Assert.Contains("Label: Your score 2", GUI.drawn);
		Assert.Contains("Label: Previous Best 0", GUI.drawn);
		Assert.Equal(2, PlayerPrefs.GetInt("Arcade"));
		Do("click Restart");
		Assert.Equal(3, Engine.level);
	}

	[Fact]
	public void SkeetRunsTheEightStandsAndSavesTheEasyBest()
	{
		// A previous best of 1 lets the test see the new score of 2 replace it.
		PlayerPrefs.SetInt("Skeet1", 1);
		gameSetup.gameMode = "DTL";
		Engine.Load(1);
		Do("wait 0.02");
		Assert.Contains("Box: 1/25", GUI.drawn);
		Do("click Easy", "click pull");
		// Both clays of the first pull are hit: the stand goes on to its paired clays after the second hit.
		for (int hits = 0; hits < 2; hits++)
		{
			WaitFor(() => Clay() != null);
			Do("wait 0.4");
			Shoot(Clay());
			Assert.DoesNotContain("Button: pull", GUI.drawn);
		}
		WaitFor(() => GUI.drawn.Contains("Button: pull"));
		Assert.Contains("Label: Clays: Simulatious", GUI.drawn);
		Assert.Contains("Label: Stand: 1/8", GUI.drawn);
		Assert.Contains("Label: Score: 2", GUI.drawn);
		for (int pulls = 0; !GUI.drawn.Contains("Button: Restart"); pulls++)
		{
			// The remaining stands must finish within 12 pulls.
			Assert.True(pulls < 12);
			Do("click pull", "wait 0.1");
			WaitFor(() => GUI.drawn.Contains("Button: pull") || GUI.drawn.Contains("Button: Restart"));
		}
		Assert.Contains("Label: Previous Best 1", GUI.drawn);
		Assert.Equal(2, PlayerPrefs.GetInt("Skeet1"));
	}

	[Fact]
	public void GameSetupSetsTheGunForEachDifficulty()
	{
		gameSetup.diff = 2;
		gameSetup.settings();
		// Difficulty 2 sets the accuracy to 0.1. Difficulty 3 keeps whatever accuracy was set
		// before.
		Assert.Equal((2, 0.1f), (ammoScript.ammo, aim.accuracy));
		gameSetup.diff = 3;
		aim.accuracy = 0.3f;
		gameSetup.settings();
		Assert.Equal((2, 0.3f), (ammoScript.ammo, aim.accuracy));
	}

	[Fact]
	public void CrowHuntScoresEachCrowOnceAndEndsEightSecondsAfterTheFirstShot()
	{
		Engine.Load(4);
		Do("click Start");
		var bird = GameObject.Find("crow3");
		Shoot(bird);
		// The second shot at the same crow must not add to the score.
		Shoot(bird);
		// 7.5 and then 0.5 seconds bracket the end at eight seconds.
		Do("wait 7.5");
		Assert.DoesNotContain("Button: Restart", GUI.drawn);
		Do("wait 0.5");
		Assert.Contains("Label: You Got 1 Birds", GUI.drawn);
		Assert.Equal(1, PlayerPrefs.GetInt("crow"));
	}

	[Fact]
	public void GunsReloadByDoubleTapWhenEmptyAndUntilTheCrowHuntsClipsRunOut()
	{
		Engine.Load(5);
		Do("click Start", "touch 400 470", "fire", "release", "wait 0.5");
		// One shot leaves 7 of the 8 rounds.
		Assert.Equal(7, ammoScript.ammo);
		// Two quick taps reload to a full 8.
		Do("touch 400 470", "release", "touch 400 470", "release", "wait 1");
		Assert.Equal(8, ammoScript.ammo);
		Do("touch 400 470");
		for (int i = 0; i < 8; i++) Do("fire");
		Assert.Equal(0, ammoScript.ammo);
		// An emptied gun refills by itself within a second.
		Do("wait 1");
		Assert.Equal(8, ammoScript.ammo);

		Engine.Load(4);
		Do("click Start", "touch 400 470");
		// Thirty shots use up the hunt's clips as well as the loaded rounds.
		for (int i = 0; i < 30; i++) Do("fire");
		Do("wait 1");
		Assert.Equal((0, 0), (ammoScript.ammo, ammoScript.clips));
	}

	[Fact]
	public void EscapeReturnsToTheMenu()
	{
		// Escape returns to the menu from level 2 and from level 4.
		foreach (int level in new[] { 2, 4 })
		{
			Engine.Load(level);
			Do("wait 0.1", "key Escape");
			Assert.Equal(0, Engine.level);
		}
	}

	[Fact]
	public void RollABallRollsWithTheTiltAndSmoothFollowEasesTowardItsTarget()
	{
		Engine.Load(2);
		var ball = new GameObject("ball");
		ball.AddComponent<BoxCollider>();
		ball.AddComponent<RollABall>().speed = 500;
		var target = new GameObject("target");
		target.transform.position = new Vector3(10, 5, 0);
		var follower = new GameObject("follower");
		follower.transform.position = new Vector3(0, 0, -10);
		follower.AddComponent<SmoothFollow2D>().target = target.transform;
		// Tilting along x for 0.3 s has to roll the ball forward in z and turn it about x.
		Input.acceleration = new Vector3(1, 0, 0);
		Do("wait 0.3");
		Input.acceleration = Vector3.zero;
		Assert.True(ball.transform.position.z > 0.1f && ball.transform.eulerAngles.x > 1);
		Assert.InRange(follower.transform.position.x, 3f, 7f);
		Do("wait 3");
		Assert.InRange(follower.transform.position.y, 4.9f, 5.1f);
		// The follower eases in x and y only and keeps its own z.
		Assert.Equal(-10, follower.transform.position.z);
	}
}
