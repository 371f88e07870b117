/*
 * Drives the level-selection screen. The player steps through levels 1 to 6 with the previous and
 * next buttons and sees that level's mission text, its lock state, and a preview in which the
 * children of herdle are shown by tag. Unlocked levels are kept in PlayerPrefs under the key
 * "Level" as a comma-separated list of numbers, and isOpenlevel reads that list afresh on every
 * check. Play stores the chosen number in Menu_GUI.LevelNo and loads the scene with that build
 * index; Escape returns to scene 0.
 */
using UnityEngine;
using System.Collections;
using System;
public class Level_Selection_Script : MonoBehaviour {

		[ExecuteInEditMode]
	public Texture2D logo;

	[ExecuteInEditMode]
	public Texture2D text;

	[ExecuteInEditMode]
	public Texture2D massage;

	[ExecuteInEditMode]
	public Texture2D loading;

	[ExecuteInEditMode]
	public Texture2D lockImage;
	bool loadingStatus;
	public GUIStyle nextBtn;

	public GUIStyle preBtn;

	string level=string.Empty;
	/// <summary>
	/// PlayerPrefs key holding the unlocked levels, for example "1,2,3".
	/// </summary>
	string Key="Level";
	/// <summary>
	/// Rebuilt from the stored string on every isOpenlevel call.
	/// </summary>
	ArrayList list;
	public GameObject audioBg;
	public Texture2D text1;
	public Texture2D text2;

	public Texture2D missionText1;
	public Texture2D missionText2;
	public Texture2D missionText3;
	public Texture2D missionText4;
	public Texture2D missionText5;
	public Texture2D missionText6;
	/// <summary>
	/// The level currently shown; the next and previous buttons keep it between 1 and 6.
	/// </summary>
	int levelNo=1; 
	public GUIStyle playBtn;
	int spinnerStep=0;
	public GameObject herdle;

	void Start(){
			deactiveAll();
			// Shows the preview objects for the starting level, 1.
			isHardleActive();
		setAudioBg();
		loadingStatus=false;
	}

	void Update () {

		// Esc functionality
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.LoadLevel(0);
		}
		
	}

	/// <summary>
	/// The background music object follows the stored sound setting; any value other than "True",
	/// including a missing one, turns it off.
	/// </summary>
	public void setAudioBg(){
		if (PlayerPrefs.GetString ("SoundOn") == "True") {
			audioBg.SetActive(true);
		}
		else{
			audioBg.SetActive(false);
		}
	}
	void OnGUI () {
		if (Application.loadedLevelName != "level_Selection") {
			return;
		}


		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), logo);
		// Lock overlay: on a 1000x500 screen it spans x=100, y=110, 750x275. isOpenlevel runs
		// several times per GUI pass, and each run reads PlayerPrefs again.
		if (!isOpenlevel()) {
			GUI.DrawTexture (new Rect ((Screen.width * (float)0.4) - (((Screen.width * (float)0.6) /2)) , (Screen.height * (float)0.42) - ((Screen.height * (float)0.4)/2), Screen.width * (float)0.75, Screen.height * (float)0.55  ), lockImage);
		}
		setLockLevel();
		setMissionText ();
		
		GUI.DrawTexture (new Rect (Screen.width* (float)0.4 - Screen.width*(float)0.3/2, Screen.height* (float)0.43 - Screen.height*(float)0.1/2, Screen.width*(float)0.3, Screen.height*(float)0.1), text);
		GUI.DrawTexture (new Rect (Screen.width* (float)0.45 - Screen.width*(float)0.3/2, Screen.height* (float)0.55 - Screen.height*(float)0.1/2, Screen.width*(float)0.35, Screen.height*(float)0.2), massage);
		
		
		//next button
		if (GUI.Button (new Rect (Screen.width - Screen.width*(float)0.3/2 - 15, Screen.height* (float)0.45 - Screen.height*(float)0.1/2, Screen.width*(float)0.12, Screen.height*(float)0.15), "", nextBtn)) {
			if (PlayerPrefs.GetString ("SoundOn") == "True") {
 
				GetComponent<AudioSource>().Play();
			}
			// Clamped at 6, so pressing next on the last level shows level 6 again.
			levelNo++;
			if (levelNo > 6) {
				levelNo = 6;
			}
			if(levelNo<7){
				isHardleActive();
			}
		}

		//pre button
		if (GUI.Button (new Rect (30,
		                          Screen.height* (float)0.45 - Screen.height*(float)0.1/2,
		                          Screen.width*(float)0.12, Screen.height*(float)0.15), "", preBtn)) {

			if (PlayerPrefs.GetString ("SoundOn") == "True") {
				GetComponent<AudioSource>().Play();
			}
			// Clamped at 1 in the same way.
			levelNo--;
			if (levelNo < 1) {
				levelNo = 1;
			}
			if(levelNo>0){
				isHardleActive();
			}
		}


		//Play Button
		if (GUI.Button (new Rect (Screen.width*(float)0.57 - Screen.width* (float)0.3/2 -12, Screen.height* (float)0.77 - Screen.height*(float)0.1/2, Screen.width*(float)0.2, Screen.height*(float)0.1), "", playBtn)) {
			// A press on a locked level does nothing: no sound, no spinner and no load.
			if (isOpenlevel ()) {
				if (PlayerPrefs.GetString ("SoundOn") == "True") {
					GetComponent<AudioSource>().Play();
				}
				loadingStatus = true;
				// The level number is also the scene build index, so level 3 loads scene 3.
				Menu_GUI.LevelNo = levelNo;
				Application.LoadLevel (Menu_GUI.LevelNo);
			} 
		}
			
		
		float trans_x=Screen.width-(Screen.width*(float)0.1)+(Screen.width*(float)0.1)/2;
		float trans_y=(Screen.width*(float)0.1)/2;
		if (loadingStatus) {
			
			// The rotation grows by 10 degrees per GUI pass and turns the spinner drawn after it
			// about its centre.
			GUIUtility.RotateAroundPivot (spinnerStep++*10,  new Vector2(trans_x,trans_y) );
			GUI.DrawTexture (new Rect (Screen.width - ((Screen.width * (float)0.1)), 0 , Screen.width * (float)0.1, Screen.width * (float)0.1), loading);
		} 
	
	}
 
	void saveLevel(string key,string value){
		PlayerPrefs.SetString(key,value);
	}
	string getLevel(string key){
		return PlayerPrefs.GetString(key);
	}
	/// <summary>
	/// Draws the locked label text1 or the unlocked label text2 in the same spot, chosen by
	/// isOpenlevel.
	/// </summary>
	public void setLockLevel(){
		

			if (!isOpenlevel()) {
				GUI.DrawTexture (new Rect (Screen.width * (float)0.76 - Screen.width * (float)0.3 / 2, Screen.height * (float)0.23 - Screen.height * (float)0.1 / 2, Screen.width * (float)0.12, Screen.height * (float)0.06), text1);
			} else {
				GUI.DrawTexture (new Rect (Screen.width * (float)0.76 - Screen.width * (float)0.3 / 2, Screen.height * (float)0.23 - Screen.height * (float)0.1 / 2, Screen.width * (float)0.12, Screen.height * (float)0.06), text2);
			
			}
		
	}
	
	/// <summary>
	/// Draws the mission texture for levelNo. Both the width and the height of the rect are
	/// fractions of the screen width, so the texture keeps a 9:1 shape on any screen. Numbers
	/// outside 1 to 6 draw nothing.
	/// </summary>
	public void setMissionText () {

		
		if (levelNo == 1) {
			GUI.DrawTexture (new Rect (Screen.width* (float)0.55 - Screen.width*(float)0.3/2, Screen.height* (float)0.21 - Screen.height*(float)0.1/2, Screen.width*(float)0.18, Screen.width*(float)0.02), missionText1);
		} 
		if (levelNo == 2) {
			GUI.DrawTexture (new Rect (Screen.width* (float)0.55 - Screen.width*(float)0.3/2, Screen.height* (float)0.21 - Screen.height*(float)0.1/2, Screen.width*(float)0.18, Screen.width*(float)0.02), missionText2);
		} 
		if (levelNo == 3) {
			GUI.DrawTexture (new Rect (Screen.width* (float)0.55 - Screen.width*(float)0.3/2, Screen.height* (float)0.21 - Screen.height*(float)0.1/2, Screen.width*(float)0.18, Screen.width*(float)0.02), missionText3);
		} 
		if (levelNo == 4) {
			GUI.DrawTexture (new Rect (Screen.width* (float)0.55 - Screen.width*(float)0.3/2, Screen.height* (float)0.21 - Screen.height*(float)0.1/2, Screen.width*(float)0.18, Screen.width*(float)0.02), missionText4);
		} 
		if (levelNo == 5) {
			GUI.DrawTexture (new Rect (Screen.width* (float)0.55 - Screen.width*(float)0.3/2, Screen.height* (float)0.21 - Screen.height*(float)0.1/2, Screen.width*(float)0.18, Screen.width*(float)0.02), missionText5);
		} 
		if (levelNo == 6) {
			GUI.DrawTexture (new Rect (Screen.width* (float)0.55 - Screen.width*(float)0.3/2, Screen.height* (float)0.21 - Screen.height*(float)0.1/2, Screen.width*(float)0.18, Screen.width*(float)0.02), missionText6);
		} 
		
	}
	
	/// <summary>
	/// Returns whether levelNo appears in the stored list. An empty stored value is first replaced
	/// by "1" and saved, so level 1 is unlocked on a fresh install. Entries are compared as exact
	/// strings: with "1,2,4" stored, levelNo 4 gives "4" and matches, but levelNo 3 does not.
	/// </summary>
	bool isOpenlevel(){
		string str=getLevel (Key);
		if (str.Equals (string.Empty)) {
			level="1";
			saveLevel (Key, "1");
			str = level;
		}

		string[] strArray= str.Split(',');
		list = new ArrayList ();
		for (int i=0; i<strArray.Length; i++) {
			list.Add (strArray [i]);
		}

		if (list.Contains (string.Empty + levelNo)) {
			return true;
		} else
			return false;
	}


	/// <summary>
	/// Hides every direct child of herdle; their own children keep their active flags but are
	/// hidden along with the parent.
	/// </summary>
	public void deactiveAll(){
		foreach (Transform child in herdle.transform) {
			child.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Rebuilds the preview. After hiding everything it shows children by tag, and each level adds
	/// one tag to the previous level's set: 1 Player, 2 adds tank1, 3 tank2, 4 Bullet, 5 body, 6
	/// heli. Children with other tags stay hidden.
	/// </summary>
	public void isHardleActive(){
		deactiveAll();
		foreach (Transform child in herdle.transform) {
				if(levelNo == 1 && child.gameObject.tag == "Player"){
					child.gameObject.SetActive(true);
				}

				if(levelNo == 2){
					if(child.gameObject.tag == "tank1" || child.gameObject.tag == "Player"){
						child.gameObject.SetActive(true);
					}
				}

				if(levelNo == 3){
					if(child.gameObject.tag == "tank2" || child.gameObject.tag == "tank1" || child.gameObject.tag == "Player"){
						child.gameObject.SetActive(true);
					}
				}

				if(levelNo == 4){
					if(child.gameObject.tag == "Bullet"|| child.gameObject.tag == "tank2" || child.gameObject.tag == "tank1" || child.gameObject.tag == "Player"){
						child.gameObject.SetActive(true);
					}
				}

				if(levelNo == 5){
					if(child.gameObject.tag == "body" ||child.gameObject.tag == "tank2" || child.gameObject.tag == "tank1" || child.gameObject.tag == "Player"|| child.gameObject.tag == "Bullet" ){

						child.gameObject.SetActive(true);
					}
				}

				if(levelNo == 6){

					if(child.gameObject.tag == "Bullet" || child.gameObject.tag == "body" ||child.gameObject.tag == "heli"|| child.gameObject.tag == "tank2" || child.gameObject.tag == "tank1" || child.gameObject.tag == "Player"){

						child.gameObject.SetActive(true);
					}
				}
		}
	}
}
