using UnityEngine;
using Xunit;

// Drives the game script as example/ does; the stand-in's state is static, so each test sets what it reads.
public class GameTests {
	game g = new game { timeLeft = 90, timerDelay = 5, accel = new GameObject(), brake = new GameObject(), brake2 = new GameObject(), bgtexture = new Texture2D() };
	
	public GameTests() {
		// PlayerPrefs is static, so a flag left by one test would carry over into the next.
		foreach (var key in new[] { "Outoftime", "Outoftime2", "displayads", "Restart", "Scorex", "Scoret" }) PlayerPrefs.SetInt(key, 0);
		Time.timeScale = 1f;
		Screen.width = 2048;
		Screen.height = 1536;
		GUI.click = null;
		Application.levelLoaded = null;
		Application.urlOpened = null;
		foreach (var f in typeof(game).GetFields())
			if (f.FieldType == typeof(GUIStyle)) f.SetValue(g, new GUIStyle { name = f.Name });
		g.Awake();
		g.Start();
	}
	
	void Frames(int n) {
		for (int i = 0; i < n; i++) {
			// One frame is timeScale/60 seconds, so 60 frames make one game second and a paused
			// frame adds nothing.
			Time.deltaTime = Time.timeScale / 60f;
			g.Update();
			if (Time.timeScale != 0) g.FixedUpdate();
			GUI.drawn.Clear();
			g.OnGUI();
			// A click lasts only one frame, whether or not a button used it.
			GUI.click = null;
		}
	}
	
	void Click(float x, float y) {
		GUI.click = (x, y);
		Frames(1);
	}
	
	/// <summary>
	/// Gives null when the last frame drew nothing in that style, which is how the tests check that
	/// an item is hidden.
	/// </summary>
	string Text(string style) => GUI.drawn.Find(d => d.style == style)?.text;
	
	bool Shows(string text) => GUI.drawn.Exists(d => d.text == text);
	
	bool ControlsActive() => g.accel.activeSelf || g.brake.activeSelf || g.brake2.activeSelf;
	
	[Fact]
	public void ClockShowsMinutesAndSecondsAtTopRightAndCountsDown() {
		// 125.7 seconds shows "02:05", so the fraction is dropped. After 60 frames, 124.7 seconds
		// shows "02:04".
		g.timeLeft = 125.7f;
		Frames(1);
		Assert.Equal("02:05", Text("timestyle"));
		// 1816 is on the default screen, which is 2048 pixels wide.
		Assert.Equal(1816, GUI.drawn.Find(d => d.style == "timestyle").rect.x);
		Frames(60);
		Assert.Equal("02:04", Text("timestyle"));
	}
	
	[Fact]
	public void PauseButtonScaledToScreenPausesShowsHelpAndResumes() {
		Screen.width = 1024;
		Screen.height = 768;
		// On a screen half the default size, (150, 150) misses the pause button and (10, 10) hits
		// it.
		Click(150, 150);
		Assert.Equal(1f, Time.timeScale);
		Click(10, 10);
		Assert.Equal(0f, Time.timeScale);
		Assert.NotNull(Text("Helpstyle"));
		string frozen = Text("timestyle");
		// Paused frames have a deltaTime of 0, so the clock text is unchanged after 120 frames.
		Frames(120);
		Assert.Equal(frozen, Text("timestyle"));
		Click(10, 10);
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(Text("Helpstyle"));
	}
	
	[Fact]
	public void TimeUpEndsTheLevelShowsScoresAndRestartsAfterTheDelay() {
		PlayerPrefs.SetInt("Scorex", 120);
		PlayerPrefs.SetInt("Scoret", 560);
		// With one second left, the controls survive 55 frames and are gone by frame 65.
		g.timeLeft = 1;
		Frames(55);
		Assert.True(ControlsActive());
		Frames(10);
		Assert.False(ControlsActive());
		Assert.Equal(1, PlayerPrefs.GetInt("Outoftime2"));
		Assert.Equal(1, PlayerPrefs.GetInt("displayads"));
		Assert.Null(Text("timestyle"));
		Assert.Null(Text("pausebutton"));
		Assert.True(Shows("Times Up") && Shows("120") && Shows("560"));
		Frames(290);
		Assert.Null(Application.levelLoaded);
		Frames(10);
		Assert.Equal(1, Application.levelLoaded);
		Assert.Equal(1, PlayerPrefs.GetInt("Restart"));
		
		// Level 1 is already loaded at this point, so the Restart flag is what proves that the
		// button at (500, 1000) worked.
		PlayerPrefs.SetInt("Restart", 0);
		Click(500, 1000);
		Assert.Equal(1, Application.levelLoaded);
		Assert.Equal(1, PlayerPrefs.GetInt("Restart"));
		Click(1300, 1000);
		Assert.Equal(0, Application.levelLoaded);
		Click(1000, 1050);
		Assert.Contains("store", Application.urlOpened);
	}
	
	[Fact]
	public void CrashFlagEndsTheGameWithNoResultScreenAndRestartsAfterTheDelay() {
		// The flag is used up and reset to 0, and no result screen is drawn.
		PlayerPrefs.SetInt("Outoftime", 1);
		Frames(1);
		Assert.False(ControlsActive());
		Assert.Equal(1, PlayerPrefs.GetInt("displayads"));
		Assert.Equal(0, PlayerPrefs.GetInt("Outoftime"));
		Assert.Empty(GUI.drawn);
		Frames(305);
		Assert.Equal(1, Application.levelLoaded);
	}
	
	[Fact]
	public void LevelCompleteShowsScoresAndItsButtonsLoadLevels() {
		PlayerPrefs.SetInt("Scorex", 7);
		PlayerPrefs.SetInt("Scoret", 9);
		g.levelcomp();
		Frames(1);
		Assert.False(ControlsActive());
		Assert.Null(Text("timestyle"));
		Assert.True(Shows("Great Level Complete") && Shows("7") && Shows("9"));
		Click(500, 1000);
		Assert.Equal(1, Application.levelLoaded);
		// Unlike on the time-up screen, this button leaves Restart at 0.
		Assert.Equal(0, PlayerPrefs.GetInt("Restart"));
		Click(1300, 1000);
		Assert.Equal(0, Application.levelLoaded);
	}
	
	[Fact]
	public void NextLevelStopsTheClockAndLoadsLevelZeroAfterTheDelay() {
		g.NextLevel();
		// The clock stays at 90 seconds, and level 0 loads between frame 295 and frame 305.
		Frames(295);
		Assert.Equal(90, g.timeLeft);
		Assert.Null(Application.levelLoaded);
		Frames(10);
		Assert.Equal(0, Application.levelLoaded);
	}
	
	[Fact]
	public void StartClearsOutOfTimeLeftByAnEarlierPlay() {
		PlayerPrefs.SetInt("Outoftime2", 1);
		// Called a second time, after the constructor's own Start.
		g.Start();
		Assert.Equal(0, PlayerPrefs.GetInt("Outoftime2"));
	}
}
