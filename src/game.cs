/*
 * Runs a countdown level timer, a pause toggle and the end-of-level screens, drawing all GUI at a
 * 2048x1536 design size scaled to the real screen. Update counts timeLeft down, and at zero
 * OutOfTime ends the run. OutOfTime, NextLevel, levelcomp and the PlayerPrefs "Outoftime" flag
 * each stop the countdown and start a second delay timer. When that delay passes timerDelay,
 * Update loads scene 1 if restartLevel is set, or scene 0 if nextLevel is set. OnGUI shows the
 * clock and pause button during play, and a results panel with PlayerPrefs scores when time runs
 * out or the level is complete.
 */
using UnityEngine;

[System.Serializable]
public class game : MonoBehaviour {
	private bool restartLevel;
	private bool nextLevel;
	private bool setTimer;
	/// <summary>
	/// Seconds counted since setTimer was set. Once it reaches timerDelay it resets to 0 and the
	/// pending scene load is tried.
	/// </summary>
	private float timer;
	public float timerDelay;
	
	private bool runTimer = true;
	/// <summary>
	/// Seconds remaining, set in the Inspector. It only counts down while not paused and runTimer
	/// is true, and it is clamped to 0.
	/// </summary>
	public float timeLeft;
	private int min;
	private int sec;
	
	public bool outOfTime;
	private bool crashed;
	private bool cargoLost;
	
	private GameObject carObject;
	
	[HideInInspector]
	public bool carParked;
	
	public bool connected;
	private bool help;
	
	public bool gameover;
	
	public AudioSource buttonclicksound;
	
	/// <summary>
	/// Design resolution for every hard-coded Rect in OnGUI.
	/// </summary>
	private float originalWidth = 2048f;
	private float originalHeight = 1536f;
	
	public GUIStyle pausebutton;
	public GUIStyle timestyle;
	public GUIStyle playagainbutton;
	public GUIStyle homebutton;
	public GUIStyle Helpstyle;
	public GUIStyle scorestyle;
	public GUIStyle moregamesbutton;
	
	public bool ispaused;
	
	public int x1;
	public int y1;
	
	public int x2;
	public int y2;
	
	public int x3;
	public int y3;
	
	public int x4;
	public int y4;
	
	public int x5;
	public int y5;
	
	public int x6;
	public int y6;
	
	public int x7;
	public int y7;
	
	public int x8;
	public int y8;
	
	
	private Vector3 scale;
	
	public GameObject accel;
	public GameObject brake;
	public GameObject brake2;
	
	public bool levelcomplete;
	
	public Texture2D bgtexture;
	
	public virtual void Awake() {	
	}
	
	// Use this for initialization
	public virtual void Start () {
		ispaused = false;
		gameover = false;
		// Keeps the stored value at 0 until OutOfTime sets it during this run.
		PlayerPrefs.SetInt("Outoftime2", 0);
		levelcomplete = false;
	}
	
	// Update is called once per frame
	public virtual void Update () {	
		if (!ispaused) {
			// Computed before this frame's decrement. For example, timeLeft 125.7 gives min 2 and
			// sec 5, shown as "02:05".
			min = (int)(timeLeft / 60);	
			sec = (int)(timeLeft % 60);	
			if (runTimer) {
				if (timeLeft > 0) {
					timeLeft -= 1 * Time.deltaTime;
				}
				else {
					timeLeft = 0;
					// OutOfTime clears runTimer, so this branch runs only once per run.
					OutOfTime();
				}
			}
			
			if (setTimer) {
				// restartLevel is checked first, so it wins if both flags are set. levelcomp sets
				// neither flag, so after levelcomp this timer keeps wrapping without loading, and
				// the results buttons change the scene.
				if (timer < timerDelay) {
					timer += 1 * Time.deltaTime;	
				}
				else {
					timer = 0;
					if (restartLevel) RestartLevel();
					else if (nextLevel) LoadNewLevel();
					
				}
			}
		}
	}
	
	/// <summary>
	/// The timeout path. It also sets outOfTime, which is what makes OnGUI show the "Times Up"
	/// panel, and it hides the driving controls.
	/// </summary>
	public virtual void OutOfTime () {
		PlayerPrefs.SetInt("displayads", 1);
		PlayerPrefs.SetInt("Outoftime2", 1);
		outOfTime = true;
		setTimer = true;
		restartLevel = true;
		runTimer = false;
		gameover = true;
		accel.SetActive(false);
		brake.SetActive(false);
		brake2.SetActive(false);
	}
	
	/// <summary>
	/// Only schedules scene 0 after timerDelay. It does not hide controls or set gameover.
	/// </summary>
	public virtual void NextLevel () {
		nextLevel = true;
		setTimer = true;
		runTimer = false;
	}
	
	/// <summary>
	/// Writes the "Restart" key before reloading scene 1.
	/// </summary>
	public virtual void RestartLevel () {
		PlayerPrefs.SetInt("Restart", 1);
		Application.LoadLevel(1);
	}
	
	public virtual void LoadNewLevel () {
		Application.LoadLevel(0);	
	}
	
	
	public virtual void FixedUpdate() {
		// Another script raises the "Outoftime" flag. It is cleared here so the crash handling
		// runs once per raise. It sets crashed but not outOfTime, so no results screen appears on
		// this path; the level restarts after timerDelay instead.
		if (PlayerPrefs.GetInt("Outoftime") == 1)
		{
			gameover=true;
		crashed = true;
			restartLevel = true;
			setTimer = true;
			runTimer = false;
			accel.SetActive(false);
			brake.SetActive(false);
			brake2.SetActive(false);
			PlayerPrefs.SetInt("displayads", 1);
			PlayerPrefs.SetInt("Outoftime",0);
		}
	}
	
	/// <summary>
	/// Shows the level-complete panel through levelcomplete and hides the controls. It schedules no
	/// automatic load.
	/// </summary>
	public virtual void levelcomp() {
	setTimer = true;
			runTimer = false;
			accel.SetActive(false);
			brake.SetActive(false);
			levelcomplete=true;
		brake2.SetActive(false);
		PlayerPrefs.SetInt("displayads", 1);
	}
	
	
	public virtual void OnGUI() {	
		// For example, a 1024x768 screen gives a scale of 0.5, so the clock Rect at x 1816 draws
		// at pixel 908.
		scale.x = Screen.width/originalWidth;
        scale.y = Screen.height/originalHeight;
        scale.z = 1;
        var svMat = GUI.matrix; // save current matrix
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		
		
		string time = FormatTime();
		
		GUI.depth = -1;
		
		// The HUD is drawn only during play. The crash path sets gameover without outOfTime, so
		// that path hides the HUD and shows no panel.
		if(gameover==false && levelcomplete==false) {
		
		GUI.Label(new Rect(1816, 15, 100, 100),time,timestyle);
		// Time.timeScale 0 also makes Time.deltaTime 0 and stops FixedUpdate, so the "Outoftime"
		// flag is not read while paused.
		if (GUI.Button(new Rect(-3,7,165,204), "", pausebutton)) {
			if (ispaused == true) {
				ispaused = false;
				Time.timeScale = 1f;
				
			}
			else {
				ispaused = true;
				Time.timeScale = 0f;
			}
		}
		
		if (ispaused == true){
			
			if (GUI.Button(new Rect(237, 245,1683,971), "", Helpstyle)) {
				
			}
		}
		}
		
		
		if (outOfTime == true) 
		{
			GUI.DrawTexture(new Rect(0, 0,originalWidth, originalHeight), bgtexture);
			GUI.Label(new Rect(originalWidth-1177, originalHeight-1315, 408, 278), "Times Up" ,scorestyle);
			GUI.Label(new Rect(originalWidth-1725, originalHeight-1094, 408, 278), "Current Score :" ,scorestyle);
			GUI.Label(new Rect(originalWidth-626, originalHeight-1094, 408, 278), "" +PlayerPrefs.GetInt("Scorex"),scorestyle);
			GUI.Label(new Rect(originalWidth-626, originalHeight-875, 408, 278), "" +PlayerPrefs.GetInt("Scoret"),scorestyle);
			GUI.Label(new Rect(originalWidth-1725, originalHeight-875, 408, 278), "Total Score :" ,scorestyle);
			
			// Sets "Restart" like RestartLevel. The level-complete panel's play-again button loads
			// scene 1 without setting it.
			if (GUI.Button(new Rect(originalWidth-1591, originalHeight-565, 238, 230), "", playagainbutton)) 
			{
				PlayerPrefs.SetInt("Restart", 1);
				Application.LoadLevel(1);
			}
			
			if (GUI.Button(new Rect(originalWidth-767, originalHeight-567, 223, 239), "", homebutton)) 
			{
				Application.LoadLevel(0);
			}
			
			if (GUI.Button(new Rect(originalWidth-1162, originalHeight-556, 219, 230), "", moregamesbutton)) 
			{
				Application.OpenURL("https://play.example/store/apps/details?id=com.example.drivegame");
			}
		}
		
		if(levelcomplete==true) {
			GUI.DrawTexture(new Rect(0, 0,originalWidth, originalHeight), bgtexture);
			GUI.Label(new Rect(originalWidth-1576, originalHeight-1315, 408, 278), "Great Level Complete" ,scorestyle);
			GUI.Label(new Rect(originalWidth-1725, originalHeight-1094, 408, 278), "Current Score :" ,scorestyle);
			GUI.Label(new Rect(originalWidth-626, originalHeight-1094, 408, 278), "" +PlayerPrefs.GetInt("Scorex"),scorestyle);
			GUI.Label(new Rect(originalWidth-626, originalHeight-875, 408, 278), "" +PlayerPrefs.GetInt("Scoret"),scorestyle);
			GUI.Label(new Rect(originalWidth-1725, originalHeight-875, 408, 278), "Total Score :" ,scorestyle);
			
			if (GUI.Button(new Rect(originalWidth-1591, originalHeight-565, 238, 230), "", playagainbutton)) {
				Application.LoadLevel(1);
			}
			
			if (GUI.Button(new Rect(originalWidth-767, originalHeight-567, 223, 239), "", homebutton)) {
				Application.LoadLevel(0);
			}
			
			if (GUI.Button(new Rect(originalWidth-1162, originalHeight-556, 219, 230), "", moregamesbutton)) {
				Application.OpenURL("https://play.example/store/apps/details?id=com.example.drivegame");
			}
		}
		
		// Restores the matrix saved above, so later GUI drawing is not affected by this scale.
		GUI.matrix = svMat; // restore matrix
	}
	
	
	/// <summary>
	/// Pads each field to two digits. Minutes of 100 or more print in full, so 6000 seconds gives
	/// "100:00".
	/// </summary>
	public virtual string FormatTime() {
		
			
			
		string tempTime = null;
			
		//Minutes
		if (min < 10) {
			tempTime = "0" + min.ToString() + ":";	
		}
		else {
			tempTime = min.ToString() + ":";	
		}
			
		//Seconds
		if (sec < 10) {
			tempTime = tempTime + "0" + sec.ToString();
		}
		else {
			tempTime= tempTime + sec;		
		}
		
		return tempTime;
	}
	
	
	public virtual void Main () {
	}
}
