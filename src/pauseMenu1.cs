/*
 * Draws the game's on-screen menu with Unity's immediate-mode GUI and handles pausing, settings
 * and level selection. Awake sizes fonts and padding from the screen height, and on the scoreBoard
 * scene fills tagged text objects with saved level times. Start sets the next-level heading on the
 * 1-2 scene and may pause at once. OnGUI always draws the top "Main MENU" button; while
 * Time.timeScale is 0 it also draws the page chosen by currentPage, which Update and the page
 * buttons switch. Every setting lives in PlayerPrefs under the keys Level, bestLevel, scoreN,
 * invertedControls, bothLoops and sensitivity.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
public class pauseMenu1 : MonoBehaviour
{	
	public GUISkin skin;
	public GUISkin mySkin;
	public bool startPaused = true;		
	/// <summary>
	/// Top edge of each page area, so pages start below the top button; Awake overwrites this start
	/// value.
	/// </summary>
	private int menutop = 65;
	private int menuHeight;
	public Color hudColor = Color.black;
	private string[] credits = {
		"",
		"Swipe up and down to steer, swipe <b>slow</b> to perform loop.",
		"Avoid enemy planes. Hit into enemy adds one second to score and takes one life.",
		"Collcting packages droped from enemy planes adds one life and substracts 0.5 seconds from score.",
		"",
		"Use optios to setup graphics and controls.",
		"",
		"Support development by clicking on ads between levels :)",
		""
	};
	private string creditBig = "Use up and down arrow keys to steer. Avoid enemy planes and missiles.\n"		
		+"Hit into enemy adds one second to score and takes one life.\n"
		+"Collecting packages droped from enemy planes adds one life and substracts 0.5 seconds from score.\n"
		+"Use options to setup graphics and controls.\n"
		+"\n";

	public float shakeThreshold = 5f;
	private float baseScreenWidth = Screen.width;	
	private	float startTime = 0.1f;	
	private float savedTimeScale;

	/// <summary>
	/// None means no page is shown; PauseGame sets Main and UnPauseGame sets None.
	/// </summary>
	private Page currentPage;

	/// <summary>
	/// Holds 95% of the screen width, set in Awake; BeginPage takes it as the width of each page
	/// area.
	/// </summary>
	private float screenWidth;
	private float screenHeight;

	public int fontSize;
	public int paddingSize;

	public Texture2D labelTexture;
	public Texture2D labelTextureMenu;
    public GUIStyle mainButton = new GUIStyle();

	//for Komentari
	public GUIText t1;
	public GUIText t2;
	/// <summary>
	/// Only the length of this array is used: it sets how many level times Awake and ShowLevels
	/// read.
	/// </summary>
	public string[] scores = new string[]{"1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12"};
	public GUIText score1;
	public GUIText score2;
	public GUIText score3;
	public GUIText score4;
	public GUIText score5;
	public GUIText score6;
	public GUIText score7;
	public GUIText score8;
	public GUIText score9;
	public GUIText score10;
	public GUIText score11;
	public GUIText score12;

	/// <summary>
	/// Selected Options tab; as a field it stays selected across frames and across visits to the
	/// page.
	/// </summary>
	private int toolbarInt;
	private string[] toolbarStrings = new string[]{"Controls", "Graphics", "Sensitivity"};

	public void Awake(){

		screenWidth = Screen.width - (Screen.width * 0.05f);
		screenHeight = Screen.height;
	
		// On the score board, the i-th object tagged Rezultati in name order shows the float saved
		// under score(i+1), which reads as 0 if never saved. There must be at least as many tagged
		// objects as entries in scores, or the indexing throws.
		if (Application.loadedLevelName == "scoreBoard") {
			int indeks = 0;
			GameObject[] objs = GameObject.FindGameObjectsWithTag("Rezultati");
			
			List<GameObject> sortedList = objs.OrderBy (go => go.name).ToList ();
			foreach (string str in scores) {
				string key = "score" + (indeks + 1);
				float time = PlayerPrefs.GetFloat (key);
				sortedList [indeks].guiText.text = time.ToString ();
				indeks++;
			}
		}

		// ovo je bitna stvar za sve teksture
		mySkin = (GUISkin)Resources.Load("Skin");
				
		// Screen.height/10 is integer division. Example: at 1080 this gives 108 - 10 = 98, and
		// menutop becomes 108.
		menuHeight = Mathf.RoundToInt(Screen.height/10) - 10;	
		menutop = menuHeight + 10;
		// Integer arithmetic scales linearly from 23 at a height of 480 to 41 at 1200; below 480
		// it shrinks, e.g. 320 gives 18*-160/720 = -4, so 19.
		fontSize = 18 * (Screen.height - 480)/720;
		fontSize = 23 + fontSize;
		// Same scaling for padding: 16 at 480, 26 at 1200.
		paddingSize = 10 * (Screen.height - 480)/720;
		paddingSize = 16 + paddingSize;		
		mySkin.button.fontSize = fontSize;
		mySkin.label.fontSize = fontSize;
		mySkin.button.padding.top = paddingSize;
		mySkin.button.padding.bottom = paddingSize;
	}
	public void Start(){
        int level = PlayerPrefs.GetInt("Level");
		int bestLevel = PlayerPrefs.GetInt("bestLevel");		
		string key = "score" + (level);
		string key2 = "score" + (level + 1);
		
		labelTextureMenu = (Texture2D)Resources.Load("menu", typeof(Texture2D));
		labelTexture = (Texture2D)Resources.Load("black", typeof(Texture2D));

		if (Application.loadedLevelName == "1-2") {
			if (GoogleAnalytics.instance) GoogleAnalytics.instance.LogScreen("Menu, next level: " + level);
			// The heading names the next level played, the saved Level. Any value outside 1 to 12
			// leaves t1 and t2 unchanged.
			switch (level) {
			case 1:
				t1.text = "Next level 1: Slow flight";
				t2.text = "Collect gates and avoid other planes";
				break;
			case 2:
				t1.text = "Next level 2: Double wings";
				t2.text = "Get falling packages to earn more lives";
				break;
			case 3:
				t1.text = "Next level 3: Islands in the sky";
				t2.text = "Find Checkpoints if you can";
				break;
			case 4:
				t1.text = "Next level 4: Desert eagle";
				t2.text = "Gates are moving up and down";
				break;
			case 5:
				t1.text = "Next level 5: Long ride";
				t2.text = "Gates without numbers, be careful";
				break;
			case 6:
				t1.text = "Next level 6: Fast enemies";
				t2.text = "Enemies are faster";
				break;
			case 7:
				t1.text = "Next level 7: Dark times";
				t2.text = "Night ride, bright lights";
				break;
			case 8:
				t1.text = "Next level 8: Missile alert";
				t2.text = "Ground to air attack";
				break;
			case 9:
				t1.text = "Next level 9: Wrong placement";
				t2.text = "Checkpoints are not in good order";
				break;
			case 10:
				t1.text = "Next level 10: Pitch black";
				t2.text = "Total darkness, fly carefully";
				break;
			case 11:
				t1.text = "Next level 11: Fast as a hell";
				t2.text = "Total darkness, fly carefully";
				break;
			case 12:
				t1.text = "Next level 12: Hard Hard Hard";
				t2.text = "All dangers mixed together";
				break;
			default:
				break;
			}
		}else {
			if (GoogleAnalytics.instance) GoogleAnalytics.instance.LogScreen("Level: " + level);
		}
					
		if (startPaused == true) {
			PauseGame();
		}
	}
	public void Update(){
		if (Input.GetKeyDown(KeyCode.Escape)) {
			switch (currentPage) {
			case Page.None:
				PauseGame();
				break;
			case Page.Main:
				UnPauseGame();
				break;
			default:
				currentPage = Page.Main;
				break;
			}
		}
	}
	public void OnGUI(){		
		GUI.depth = 5;
		GUI.skin = mySkin;

		// ovo mora i ovo sve su teksture
		mainButton = GUI.skin.GetStyle("Button");
		int buttonSize;
		mainButton.wordWrap = true;
		mainButton.richText = true;
		mainButton.alignment = TextAnchor.MiddleCenter;
		mainButton.normal.textColor = Color.white;
		
		// Full-width top button on these two scenes; elsewhere it is 290 px wide and centred, e.g.
		// x = 500 - 145 = 355 on a 1000 px screen.
		if (Application.loadedLevelName == "1-2" || Application.loadedLevelName == "MainMenu") { 
			buttonSize = Screen.width;
		} else {
			buttonSize = 290;
		}
					
		mainButton.normal.background = labelTextureMenu;
		// if Main		
		mainButton.fontSize = fontSize;

		// Drawn every frame, paused or not, so the player can always open the menu.
		if (GUI.Button (new Rect (Screen.width/2 - buttonSize/2, 0, buttonSize, menuHeight), "Main MENU", mainButton)) {			
			PauseGame();
		}

		// Once the top button is drawn, the background goes back to the black texture, so the menu
		// texture is set only for that button.
		mainButton.normal.background = labelTexture;				
		
		// If the game is not paused, only the top button is drawn.
		if( IsGamePaused() == false )
			return;
		
		switch( currentPage ) {
			case Page.Main:
				ShowPauseMenu();
				break;	
			case Page.Options:
				ShowOptions();
				break;
			case Page.Levels:
				ShowLevels();
				break;
			case Page.Credits:
				ShowCredits();
				break;		
			case Page.Reset:
				ShowReset();
				break;
		}	
	}
	
	
	
	public void ShowCredits(){
		BeginPage((int)screenWidth, (int)screenHeight);
		
		GUIStyle dialogStyle = new GUIStyle();
		labelTexture = (Texture2D)Resources.Load ("black");
		dialogStyle.wordWrap = true;
		dialogStyle.richText = true;
		dialogStyle.padding.left = 20;
		dialogStyle.padding.right = 20;
		dialogStyle.padding.top = 20;
		dialogStyle.padding.bottom = 20;
		dialogStyle.normal.background = labelTexture;
		dialogStyle.normal.textColor = Color.white;
		GUILayout.Label (creditBig, dialogStyle);

		EndPage();
	}
	public void ShowOptions(){
		BeginPage((int)screenWidth, (int)screenHeight);
		
		// Toolbar returns the clicked index, or the previous one if nothing was clicked.
		toolbarInt = GUILayout.Toolbar (toolbarInt, toolbarStrings);
		switch( toolbarInt ) {
			case 0: ShowControls(); break;
			case 1: ShowGraphics(); break;
			case 2: ShowSensitivity(); break;
		}
	
		EndPage();
	}
	
	
	public string Available(object isAvailable){
		// The SystemInfo flags arrive boxed as object, so Convert.ToBoolean unboxes them before
		// the text is chosen.
		return (!Convert.ToBoolean(isAvailable)) ? "Not Available" : "Available";
	}

	public void ShowSystem(){
		GUILayout.Label("Graphics: " + SystemInfo.graphicsDeviceName + " " + SystemInfo.graphicsMemorySize + "MB\n" +SystemInfo.graphicsDeviceVersion + "\n" +SystemInfo.graphicsDeviceVendor);
		GUILayout.Label("Shadows: " + Available(SystemInfo.supportsShadows));
		GUILayout.Label("Image Effects: " + Available(SystemInfo.supportsImageEffects));
		GUILayout.Label("Render Textures: " + Available(SystemInfo.supportsRenderTextures));	
	}
	public void ShowGraphics(){	
		// Shows the name of the active quality level; each button below moves one step through
		// QualitySettings.names.
		GUILayout.Label(QualitySettings.names[QualitySettings.GetQualityLevel ()]);
		GUILayout.BeginHorizontal();
			if (GUILayout.Button("FASTER (old devices)")) {				
				QualitySettings.DecreaseLevel();				
			}

			if (GUILayout.Button("NICER (newer machines)")) {				
				QualitySettings.IncreaseLevel();				
			}

		GUILayout.EndHorizontal();
	}
	public void ShowReset(){
		BeginPage((int)screenWidth, (int)screenHeight);
		GUILayout.Label("All scores will be lost.");
		GUILayout.Label("Controls will revert to default (arcade)!");
		GUILayout.BeginHorizontal();
			// Every saved setting is deleted: scores, bestLevel, controls and sensitivity.
			if (GUILayout.Button("Click to reset ALL settings to default!")) {
				PlayerPrefs.DeleteAll();
				// Level is set again right after the wipe, so later reads of the current level get
				// 1 rather than 0.
				PlayerPrefs.SetInt("Level", 1);
				// Time.timeScale carries across scene loads, so it is restored before loading, or
				// the new scene would start frozen.
				UnPauseGame();
				Application.LoadLevel(1);
			}
		GUILayout.EndHorizontal();
		EndPage();
	}
	public void ShowControls(){
		// GetInt gives 0 when the key is missing, so a fresh install shows NORMAL here and
		// one-direction looping below.
		if (PlayerPrefs.GetInt("invertedControls") == 0) {
			GUILayout.Label("<color=silver>Selected:</color> NORMAL controls");
		} else {
			GUILayout.Label("<color=silver>Selected:</color> INVERTED controls");
		}
		GUILayout.BeginHorizontal();
		if (GUILayout.Button("INVERTED (real plane)")) {				
			PlayerPrefs.SetInt("invertedControls", 1);
		}
		if (GUILayout.Button("NORMAL (arcade)")) {				
			PlayerPrefs.SetInt("invertedControls", 0);
		}
		GUILayout.EndHorizontal();		

		if (PlayerPrefs.GetInt("bothLoops") == 0) {
			GUILayout.Label("<color=silver>Selected:</color> One direction looping (outer loop only)");
		} else {
			GUILayout.Label("<color=silver>Selected:</color> Second touch position defines loop direction");
		}
		GUILayout.BeginHorizontal();
		if (GUILayout.Button("Looping in both directions")) {				
			PlayerPrefs.SetInt("bothLoops", 1);
		}
		if (GUILayout.Button("Looping in only one direction")) {				
			PlayerPrefs.SetInt("bothLoops", 0);
		}
		GUILayout.EndHorizontal();		
	}
	public void ShowSensitivity(){
		float sensitivity = PlayerPrefs.GetFloat("sensitivity");
		string options = null;

		// Exact float equality works because the buttons below store these same literals. A
		// missing key reads as 0 and falls through to the Default text.
		if (sensitivity == 0.0005f) {
			options = @"Slowest";
		} else if (sensitivity == 0.0006f) {
			options = @"Slow";
		} else if (sensitivity == 0.0007f) {
			options = @"Default";
		} else if (sensitivity == 0.001f) {
			options = @"Fast";
		} else if (sensitivity == 0.0013f) {
			options = @"Ultra";
		} else {
			options = @"Default";
		}
		GUILayout.Label("Airplane rotation speed (current: "+options+")");

		GUILayout.BeginHorizontal();
		if (GUILayout.Button("Slowest")) {
			PlayerPrefs.SetFloat("sensitivity", 0.0005f);			
		}
		if (GUILayout.Button("Slow")) {
			PlayerPrefs.SetFloat("sensitivity", 0.0006f);			
		}
		GUILayout.EndHorizontal();		

		GUILayout.BeginHorizontal();
		if (GUILayout.Button("DEFAULT")) {	
			PlayerPrefs.SetFloat("sensitivity", 0.0007f);
		}
		GUILayout.EndHorizontal();		

		GUILayout.BeginHorizontal();
		if (GUILayout.Button("Fast")) {
			PlayerPrefs.SetFloat("sensitivity", 0.001f);			
		}
		if (GUILayout.Button("Ultra")) {
			PlayerPrefs.SetFloat("sensitivity", 0.0013f);			
		}
		GUILayout.EndHorizontal();		
	}
	public void ShowAudio(){
		GUILayout.Label ("Volume");
		// The slider writes straight into the global listener volume each frame, within 0 to 1.
		AudioListener.volume = GUILayout.HorizontalSlider (AudioListener.volume, 0.0f, 1.0f);
	}

	public void BeginPage(int width, int height){	
			// Screen.width minus 97.5% of it leaves a 2.5% left margin; with the 95% width from
			// Awake this centres the area. Example: 1000 px gives x = 25 and width 950.
			GUILayout.BeginArea(new Rect(Screen.width - (Screen.width * 0.975f), menutop, width, height));
	}
	
	public void EndPage(){
		// Every BeginPage must be matched by EndPage, which closes the area; it adds a Back button
		// to every page but Main.
		if( currentPage != Page.Main ) {
			if( GUILayout.Button( "Back" ) )
				currentPage = Page.Main;
		}
		GUILayout.EndArea();
	}
	
	public void ShowPauseMenu(){	
		int level = PlayerPrefs.GetInt("Level");	
		BeginPage((int)screenWidth,(int)screenHeight);

		 if( GUILayout.Button( "Manual?" ) )
				currentPage = Page.Credits;
		
		if( GUILayout.Button( "Options (graphics and controls)" ) )
			currentPage = Page.Options;
		
		if( GUILayout.Button( "LEVELS and level times" ) )
				currentPage = Page.Levels;

		if( GUILayout.Button( "RESET settings" ) )
			currentPage = Page.Reset;
			
		if( GUILayout.Button( "Close menu (return to game)" ) ) {
            // UnPauseGame restores savedTimeScale, and timeScale is set to 1 after it.
			UnPauseGame();
            Time.timeScale = 1;
		}
		
		EndPage();
	}
	
	
	public void BackToGame(){
		int level = PlayerPrefs.GetInt("Level");	

		// A missing Level key reads as 0 and maps to the Level1 scene; otherwise scene names are
		// "Level" plus the number.
		if (level == 0) {				
			Application.LoadLevel ("Level1");
		} else {
			Application.LoadLevel ("Level" + level);
		}
	}
	
	
	public void ReloadLastLevel(){
		int level = PlayerPrefs.GetInt("Level");	
		startPaused = false;
		if (level == 0) {				
			Application.LoadLevel ("Level1");
		} else {
			Application.LoadLevel ("Level" + level);
		}
	}
		
	
	public void ShowLevels(){		
		BeginPage((int)screenWidth, (int)screenHeight);
		GUILayout.Label("Levels");
		int level = 0; 	
		GameObject[] objs = GameObject.FindGameObjectsWithTag("Rezultati");
		List<GameObject> sortedList = objs.OrderBy (go => go.name).ToList ();

		GUIStyle guiStyleLabel = new GUIStyle();
		guiStyleLabel.fixedWidth = screenWidth/3;
		guiStyleLabel.padding.left = 20;
		guiStyleLabel.padding.right = 20;
		guiStyleLabel.padding.top = paddingSize;
		guiStyleLabel.padding.bottom = paddingSize;
		guiStyleLabel.margin.left = 1;
		guiStyleLabel.margin.right = 1;
		guiStyleLabel.margin.top = 1;
		guiStyleLabel.margin.bottom = 1;
		guiStyleLabel.fontSize = fontSize;
		guiStyleLabel.richText = true;
		guiStyleLabel.normal.textColor = Color.white;
		labelTexture = (Texture2D)Resources.Load ("black");
		guiStyleLabel.normal.background = labelTexture;
		
		GUILayout.BeginHorizontal();
		foreach (string str in scores) {
			int nextLevel = level + 1;
			string key = "score" + (level + 1);
			float num = PlayerPrefs.GetFloat(key);
			int currentLevel = PlayerPrefs.GetInt("Level");
			int bestLevel = PlayerPrefs.GetInt("bestLevel");		
		
			// The current level and the best level are always clickable, even with no saved time.
			// Other levels open only if a time was saved (num != 0) and are shown in red
			// otherwise. Example: with Level = 5, button 5 opens even at 0 sec, while a level 7
			// with 0 does nothing.
			if (currentLevel == level+1 || bestLevel == level+1) { 
				guiStyleLabel.normal.textColor = Color.white;
				if (GUILayout.Button("Level " + nextLevel + ": <b>"+ num + "</b> sec", guiStyleLabel)) {					
					PlayerPrefs.SetInt("Level", level + 1);
					UnPauseGame();
					// Loads by build index, so level N is expected at build index N, the same
					// range of 1 to 12 that PauseGame checks.
					Application.LoadLevel(level + 1);
				}
			} else {
				if (num != 0) {
					guiStyleLabel.normal.textColor = Color.white;
				} else {
					guiStyleLabel.normal.textColor = Color.red;
				}
				if (GUILayout.Button("Level " + nextLevel + ": <b>"+ num + "</b> sec", guiStyleLabel)) {
					if (num!=0) {
                        PlayerPrefs.SetInt("Level", level + 1);
						UnPauseGame();
						Application.LoadLevel(level + 1);
					}
				}
			}
					
			// Buttons 3, 6, 9 and 12 close their row and open a new one, which gives a grid three
			// buttons wide; the EndHorizontal after the loop closes the last, empty row.
			if (nextLevel % 3 == 0) {
				GUILayout.EndHorizontal();
				GUILayout.BeginHorizontal();
			}
			level = level + 1;
			// Caps the grid at twelve levels even if scores grows.
			if (level == 12) {
				break;
			}
		}

		GUILayout.EndHorizontal();
		EndPage();		
	}
	
	
	public void PauseGame(){
		// Pausing again while paused keeps the saved timeScale, so a later unpause does not leave
		// the game frozen.
		if (IsGamePaused() == false) {
			savedTimeScale = Time.timeScale;
		}
		Time.timeScale = 0;
		int level = Application.loadedLevel;

		// Build indices 1 to 12 are treated as gameplay scenes; each needs an object tagged Avion
		// and a "/Main Camera/Muzika" object with audio. The engine sound pauses and the music
		// drops to 0.2 while the menu is open.
		if (level > 0 && level < 13 ) {			
			GameObject.FindGameObjectWithTag ("Avion").audio.Pause ();
			GameObject.Find("/Main Camera/Muzika").audio.volume = 0.2f;
		}
		// Paused always opens on the main page, whatever page was last shown.
		currentPage = Page.Main;
	}
	
	public void UnPauseGame(){
		// The engine sound resumes and the music returns to 0.08 in the same scenes as PauseGame.
		Time.timeScale = savedTimeScale;
		// avion
		int level = Application.loadedLevel;

		if (level >0 && level < 13 ) {
			GameObject.FindGameObjectWithTag ("Avion").audio.Play ();
			GameObject.Find("/Main Camera/Muzika").audio.volume = 0.08f;
		}		
		currentPage = Page.None;
	}
	
	public static bool IsGamePaused(){
		// Any script that sets timeScale to 0 also makes this report paused, and OnGUI then draws
		// the pages.
		return (Time.timeScale == 0);
	}
}
