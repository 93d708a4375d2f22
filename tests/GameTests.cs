/*
 * Drives the games end to end through Host.Launch and text commands given to Host.Command (wait,
 * click, hold, enter, hit, key, pad, axis, screen). Assertions check the printed state lines,
 * objects found by name and component values. Console output is redirected into one writer. Run
 * hands each test the text printed since its previous call, so every assertion sees only its own
 * commands plus any launch output before them. Each test object gets its own PlayerPrefs file, so
 * saved best scores never reach another test.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job of the games, played through the start's scenes and commands.
/// </summary>
public class GameTests : IDisposable {

	/// <summary>
	/// Collects both the lines that Host.Command returns and anything written to Console, Debug.Log
	/// included, while the commands run.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public GameTests () {
		// xUnit builds a new instance for every test, so each test gets a fresh temporary prefs
		// file under a random name. Relaunches within one test share it, which is what lets a best
		// score survive a relaunch.
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-"+Guid.NewGuid()+".txt");
		Console.SetOut(output);
	}

	public void Dispose () {
		// File.Delete does not throw when the file was never written, so tests that save nothing
		// still dispose cleanly.
		File.Delete(PlayerPrefs.path);
	}

	// Runs the commands; returns all that was printed since the last call, launch included.
	string Run (params string[] commands) {
		// A command's own Console output lands first and its returned line after it, so the last
		// line printed is always the latest command's result.
		foreach (string command in commands) output.WriteLine(Host.Command(command));
		string printed = output.ToString();
		// Clearing the builder is what makes the next Run return only new text; Launch output is
		// not cleared, so it shows up in the first Run after a launch.
		output.GetStringBuilder().Clear();
		return printed;
	}

	// From launch to a round in play, past the promo, with both pooled obstacles shown.
	void StartRound (params string[] launch) {
		Host.Launch(launch);
		// 5.2 s passes the black screen and splash to the title. The first Start shows the promo
		// and the second reaches the Start menu. Tap begins play. Each 1.1 s wait lets a
		// transition finish and stays clear of the 0.5 s repeat-click guard.
		Assert.Contains("state=playing", Run("wait 5.2", "click Start", "wait 1.1", "click Start", "wait 1.1", "click Tap", "wait 1.1"));
	}

	static Transform Find (string name) {
		return GameObject.Find(name).transform;
	}

	static string Last (string printed) {
		// Trim drops the final newline; without it the last element would be empty rather than the
		// latest result.
		string[] lines = printed.Trim().Split('\n');
		return lines[lines.Length-1];
	}

	[Fact]
	public void StartUpLoadsTheLevelAndShowsBlackSplashTitle () {
		Host.Launch("ZombieJetpack");
		// Expected timeline: Black at 0.05 s, Splash by 0.25 s, Title by 5.25 s.
		Assert.EndsWith("menus=Black", Last(Run("wait 0.05")));
		Assert.NotNull(Object.FindObjectOfType(typeof(ZombieJetpack)));
		Assert.EndsWith("menus=Splash", Last(Run("wait 0.2")));
		Assert.EndsWith("menus=Title", Last(Run("wait 5")));
	}

	[Fact]
	public void ButtonsChangeMenusAndRepeatClicksWait () {
		Host.Launch("ZombieJetpack");
		Assert.EndsWith("menus=Splash", Last(Run("wait 5.2", "click Splash", "wait 1.1")));
		Assert.EndsWith("menus=Title", Last(Run("click Title", "wait 1.1")));
		Assert.EndsWith("menus=Promo", Last(Run("click Start", "wait 1.1")));
		Assert.EndsWith("menus=Start", Last(Run("click Start", "wait 1.1")));

		// A second click within 0.5 s is ignored.
		Host.Launch("ZombieJetpack");
		Assert.EndsWith("menus=Splash", Last(Run("wait 5.2", "click Splash", "click Title", "wait 1.1")));
	}

	[Fact]
	public void ARoundMovesThePlayerScrollsSpawnsAndScores () {
		StartRound("ZombieJetpack");
		// The ground waits for its start delay, sent with ElvoniaStart.
		Assert.Equal(0, Find("Ground").position.x);
		Run("wait 1");
		// After 1 s the ground has scrolled left, past its start delay.
		Assert.True(Find("Ground").position.x<0);
		Assert.NotNull(GameObject.Find("Pipe"));
		Assert.NotNull(GameObject.Find("Star"));
		float pipeX = Find("Pipe").position.x;
		float playerY = Find("Player").position.y;
		Run("hold 0.5");
		Assert.True(Find("Player").position.y>playerY);
		Assert.True(Find("Pipe").position.x<pipeX);

		// A Score trigger counts once in a row; an activated object once a round.
		Assert.Contains("score=1", Run("enter Gap", "enter Gap"));
		Assert.Equal("1", GameObject.Find("GameScore").GetComponent<UILabel>().text);
		// The trailing space keeps a larger score such as 20 from matching. Taking only the last
		// line checks that the second Star entry did not raise the score again.
		Assert.Contains("score=2 ", Last(Run("enter Star", "enter Star")));
		Assert.NotNull(GameObject.Find("StarOn"));
		Assert.Null(GameObject.Find("StarOff"));
	}

	[Fact]
	public void EachControlMovesThePlayerUp () {
		// Each control gets a fresh launch. The round still running after the loop uses
		// JumpFloat2D, the one the parachute check below relies on.
		foreach (string control in new[] { "Boost2D", "Jump2D", "JumpFloat2D" }) {
			StartRound("ZombieJetpack", "--control", control);
			float playerY = Find("Player").position.y;
			Run("hold 0.3");
			Assert.True(Find("Player").position.y>playerY, control);
		}
		// Holding again while falling opens the parachute: a slow drift down.
		Run("wait 0.5", "hold 0.1");
		// Compared to two decimal places, so only a steady slow fall of about 0.05 units per
		// second passes.
		Assert.Equal(-0.05f, Find("Player").GetComponent<Rigidbody2D>().velocity.y, 2);
	}

	[Fact]
	public void ADamageHitEndsTheRound () {
		StartRound("ZombieJetpack");
		Run("enter Gap");
		float pipeX = Find("Pipe").position.x;
		float skyX = Find("Background").position.x;
		// The Star entered after the hit adds nothing, because the round is already over, so score
		// and best stay at 1.
		Assert.Contains("state=gameOver score=1 best=1", Run("hit Pipe", "enter Star"));
		Assert.NotNull(GameObject.Find("Explosion"));
		Assert.NotEqual(Vector3.zero, Camera.main.transform.position);
		// Together with the next check, the banner must appear between 1.4 s and 1.6 s after the
		// hit.
		Assert.DoesNotContain("AdMob: banner Banner", Run("wait 1.4"));
		// Scrolling stops, but for the background that keeps moving at game end.
		Assert.Equal(pipeX, Find("Pipe").position.x);
		Assert.True(Find("Background").position.x<skyX);
		Assert.Contains("AdMob: banner Banner at TopCenter", Run("wait 0.2"));
		Assert.Contains("GameOver", Last(Run("wait 0.5")));
		Assert.Equal("Last: 1\nBest: 1", GameObject.Find("ScoreLastBest").GetComponent<UILabel>().text);
	}

	[Fact]
	public void RestartResetsTheRound () {
		StartRound("ZombieJetpack");
		// 2.2 s after the hit the game-over menu with Restart is up, and the zombie has left its
		// start x of -3.
		Run("hit Pipe", "wait 2.2");
		Assert.NotEqual(-3, Find("Zombie").position.x);
		string printed = Run("click Restart", "wait 0.15");
		Assert.Contains("Chartboost: Show interstital ad called", printed);
		Assert.Contains("state=title", Last(printed));
		Assert.Null(GameObject.Find("Explosion"));
		Assert.Equal(-3, Find("Zombie").position.x);
		// 0.15 s after Restart both pooled obstacles are hidden; by 0.35 s at least one is back.
		Assert.Null(GameObject.Find("Pipe") ?? GameObject.Find("Star"));
		Run("wait 0.2");
		Assert.NotNull(GameObject.Find("Pipe") ?? GameObject.Find("Star"));
	}

	[Fact]
	public void BestScoreLastsToTheNextLaunch () {
		StartRound("ZombieJetpack");
		Run("enter Gap", "hit Pipe");
		// The relaunch reads the same prefs file, so the best score from the previous launch is
		// printed.
		Host.Launch("ZombieJetpack");
		Assert.Contains("best=1", Run("wait 0.1"));

		// A lower score leaves the best and reports nothing.
		StartRound("ZombieJetpack");
		// A score of 0 is below the best of 1, so no leaderboard report appears.
		string printed = Run("hit Pipe");
		Assert.Contains("best=1", printed);
		Assert.DoesNotContain("GameCenter result", printed);
	}

	[Fact]
	public void PauseResumeAndExit () {
		StartRound("ZombieJetpack");
		Assert.Contains("state=paused", Run("key Escape", "key Escape"));
		float playerY = Find("Player").position.y;
		// After the Quit menu fades in, the player has not moved, which shows the paused round is
		// frozen.
		Assert.EndsWith("menus=Quit", Last(Run("wait 1.1")));
		Assert.Equal(playerY, Find("Player").position.y);
		Assert.EndsWith("menus=Game", Last(Run("click Resume", "wait 1.1")));
		Assert.Contains("state=paused", Run("key Return"));
		// Key Return, JoystickButton1 and Pause each toggle pause; the 1 s waits between them
		// clear any repeat guard.
		Assert.Contains("state=playing", Run("wait 1", "key JoystickButton1"));
		Assert.Contains("state=paused", Run("wait 1", "key Pause"));
		Assert.EndsWith("(quit)", Last(Run("wait 1.1", "click Exit", "wait 0.2")));
	}

	[Fact]
	public void AGamepadMovesBetweenButtonsAndConfirms () {
		Host.Launch("ZombieJetpack");
		Run("wait 5.6");
		// With no gamepad connected nothing is selected; connecting one before the title selects
		// Start.
		Assert.True(UICamera.selectedObject==null);

		Host.Launch("ZombieJetpack");
		Run("pad Pad", "wait 5.6");
		Assert.Equal("Start", UICamera.selectedObject.name);
		// Pushing the axis and letting it go moves the selection one button right; 0.6 s lets the
		// selection settle.
		Run("axis Horizontal 1", "axis Horizontal 0", "wait 0.6");
		Assert.Equal("MoreGames", UICamera.selectedObject.name);
		Run("key RightArrow", "wait 0.6");
		Assert.Equal("ShowScores", UICamera.selectedObject.name);
		Run("key LeftArrow", "wait 0.6");
		// JoystickButton0 confirms the selected MoreGames button, which opens its link.
		Assert.Contains("OpenURL: http://elvonia.example/moreapps", Run("key JoystickButton0"));
	}

	[Fact]
	public void APromoTakesTheStartMenusPlaceOnce () {
		Host.Launch("ZombieJetpack");
		Assert.EndsWith("menus=Promo", Last(Run("wait 5.2", "click Start", "wait 1.1")));
		Assert.Equal("Try our new game, Smelly Dog, for free!", GameObject.Find("PromoDesc").GetComponent<UILabel>().text);
		Assert.Equal("Get it", GameObject.Find("PromoYes").GetComponent<UILabel>().text);
		string printed = Run("click PromoGet", "wait 1.1");
		Assert.Contains("OpenURL: http://games.example/smellydog", printed);
		Assert.EndsWith("menus=Start", Last(printed));
		// After a whole round and a restart the Start menu comes back directly, so the promo shows
		// only once per launch.
		Assert.EndsWith("menus=Start", Last(Run("click Tap", "wait 1", "hit Pipe", "wait 2.2", "click Restart", "wait 1.1")));
	}

	[Fact]
	public void LinksAndSharingOpenOnlyWhereLinksAreShown () {
		Host.Launch("ZombieJetpack");
		Assert.Contains("OpenURL: http://elvonia.example/moreapps", Run("wait 5.2", "click MoreGames"));
		Assert.Null(GameObject.Find("AppleBadge"));
		StartRound("ZombieJetpack");
		Run("enter Gap", "hit Pipe", "wait 2.2");
		// A score of 1 gives this text; spaces become + because escaping goes through
		// WebUtility.UrlEncode.
		Assert.Contains("OpenURL: http://twitter.com/home?status=I+just+scored+1+in+Zombie+Jetpack", Run("click Twitter", "wait 0.6"));
		Assert.Contains("OpenURL: https://www.facebook.com/sharer/sharer.php", Run("click Facebook", "wait 0.6"));
		Assert.Contains("OpenURL: http://games.example/ios/zj", Run("click Apple", "wait 0.6"));
		Assert.Contains("OpenURL: http://games.example/android/zj", Run("click Google"));

		Host.Launch("ZombieJetpack", "--device", "HKC P774A");
		// On this device the same click opens no link at all.
		Assert.DoesNotContain("OpenURL", Run("wait 5.2", "click MoreGames"));
	}

	[Fact]
	public void AdsAreOffOnTvConsolesAndTheCabinet () {
		foreach (string device in new[] { "LG Google TV", "OUYA Console", "GameStick", "HKC P774A" }) {
			StartRound("ZombieJetpack", "--device", device);
			string printed = Run("hit Pipe", "wait 2", "click Restart", "wait 0.2");
			Assert.DoesNotContain("AdMob", printed);
			Assert.DoesNotContain("Chartboost", printed);
		}
		Host.Launch("ZombieJetpack", "--device", "Amazon Kindle Fire");
		// Other devices still start the ad services.
		Assert.Contains("AdMob: init", Run("wait 0.1"));
	}

	[Fact]
	public void InterstitialsWaitTwoMinutesBetweenThemselves () {
		StartRound("ZombieJetpack");
		string printed = Run("hit Pipe", "wait 2", "click Restart", "wait 0.2");
		// The first restart comes too early, so the interstitial is refused with a countdown.
		Assert.Contains("secs to go", printed);
		Assert.DoesNotContain("Unity Ads: show", printed);
		// Counting from launch the waits add up to 8.5 + 2.2 + 113.2 = 123.9 s, past two minutes.
		// The second restart then shows an ad.
		printed = Run("wait 110", "click Tap", "wait 1", "hit Pipe", "wait 2", "click Restart", "wait 0.2");
		Assert.Contains("Unity Ads: show", printed);
		Assert.Contains("Chartboost interstital ready, but", printed);
	}

	[Fact]
	public void SignInReportsANewBestAndShowsTheBoard () {
		StartRound("ZombieJetpack");
		Assert.Equal("gameCenter", GameObject.Find("ElvoniaTools").GetComponent<ElvoniaTools>().social);
		Assert.Contains("GameCenter result: True", Run("enter Gap", "enter Star", "hit Pipe", "wait 2.2"));
		Assert.Contains("ZombieJetpack: 2", Run("click ShowScores"));
		Assert.Equal("gameCenter", GameObject.Find("ShowScores").GetComponent<UISprite>().spriteName);
	}

	[Fact]
	public void SmellyDogPlaysAWholeRound () {
		Host.Launch("SmellyDog");
		Assert.EndsWith("menus=Title", Last(Run("wait 4.7")));
		Assert.Contains("OpenURL: http://elvonia.example/moreapps", Run("click MoreGames"));
		Assert.EndsWith("menus=Fade", Last(Run("click Start", "wait 1.1")));
		Assert.EndsWith("menus=Start", Last(Run("wait 1")));
		Run("click Tap", "wait 1.1", "enter Gap");
		// Game over adds its menu beside Game rather than replacing it.
		Assert.EndsWith("menus=Game,GameOver", Last(Run("hit Pipe")));
		Assert.Equal("Last: 1\nBest: 1", GameObject.Find("ScoreLastBest").GetComponent<UILabel>().text);
		Assert.Contains("state=title", Run("click Restart", "wait 1.6"));
		// The new round starts at 0 while the best of 1 from the same launch stays.
		Assert.Contains("state=playing score=0 best=1", Run("click Tap"));
	}

	[Fact]
	public void TheUiHeightFollowsTheScreen () {
		Host.Launch("ZombieJetpack");
		Run("wait 0.1", "screen 1080 1920");
		UIRoot root = GameObject.Find("UIRoot").GetComponent<UIRoot>();
		// A portrait 1080 by 1920 screen gives a UI height of 1280; landscape 1920 by 1080 gives
		// 720.
		Assert.Equal(1280, root.manualHeight);
		Run("screen 1920 1080");
		Assert.Equal(720, root.manualHeight);
	}

	[Fact]
	public void EffectsBoostFadeExplodeAndExpire () {
		StartRound("ZombieJetpack");
		ParticleSystem particles = Find("Zombie").GetComponent<ParticleSystem>();
		Assert.Equal("Foreground", particles.renderer.sortingLayerName);
		Assert.Equal(-1, particles.renderer.sortingOrder);
		Run("hold 0.2");
		// Boosting turns the particles on; 0.4 s after release they have stopped emitting.
		Assert.True(particles.emissionRate>0);
		Run("wait 0.4");
		Assert.Equal(0, particles.emissionRate);

		Run("enter Star", "wait 1.5");
		// 1.5 s after the Star the background has reached orange.
		Assert.Equal(new Color(1, 0.5f, 0, 1), Find("Background").GetComponent<SpriteRenderer>().color);

		Run("hit Pipe");
		Vector3 start = Find("Debris").position;
		Run("wait 0.5");
		Assert.True(Find("Debris").GetComponent<Rigidbody2D>().velocity.x>0);
		Assert.NotEqual(start, Find("Debris").position);
		Run("wait 4.4");
		// The explosion is still there 4.9 s after the hit and gone by 5.1 s.
		Assert.NotNull(GameObject.Find("Explosion"));
		Run("wait 0.2");
		Assert.Null(GameObject.Find("Explosion"));
	}
}
