/*
 * Draws the game-over screen with immediate-mode GUI, but only while the scene named "Game Over"
 * is loaded. It shows a dimmed backdrop, a centred message and two buttons: one reloads the scene
 * whose build index is Menu_GUI.LevelNo, the other loads scene 0. Either button sets
 * loadingStatus, and from then on a spinner is drawn in the top-right corner.
 */
using UnityEngine;

public class Game_Over : MonoBehaviour {
	[ExecuteInEditMode]
	public Texture2D logo;

	[ExecuteInEditMode]
	public Texture2D text;

	[ExecuteInEditMode]
	public Texture2D loading;
	bool loadingStatus;
	public GUIStyle retryBtn;
	public GUIStyle menuBtn;
	int spinnerStep=0; 
	
	void Start(){
		loadingStatus = false;
	}
	void OnGUI () {
		if (Application.loadedLevelName != "Game Over") {
			return;
		}
		
			 
		Color old=GUI.color;
		// Tints the backdrop black at 60% opacity; GUI.color is restored afterwards so later
		// controls are not tinted.
		GUI.color=new Color (0,0,0,(float)0.6);
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), logo);
		GUI.color=old;
		
		
		// The message is centred: on a 1000x500 screen the rect is x=250, y=100, 500x300.
		GUI.DrawTexture (new Rect (Screen.width* (float)0.5 - Screen.width*(float)0.5/2, Screen.height* (float)0.5 - Screen.height*(float)0.6/2, Screen.width*(float)0.5, Screen.height*(float)0.6), text);
		
		//play button

		if (GUI.Button (new Rect (Screen.width* (float)0.45 - Screen.width*(float)0.3/2, Screen.height* (float)0.6 - Screen.height*(float)0.1/2, Screen.width*(float)0.18, Screen.height*(float)0.09), "", retryBtn)) {
			loadingStatus = true;
			Application.LoadLevel (Menu_GUI.LevelNo);
			if (PlayerPrefs.GetString ("SoundOn") == "True") {
				 
				GetComponent<AudioSource>().Play();
			}
		}
		
		
		//menu button
 
		if (GUI.Button (new Rect (Screen.width* (float)0.67 - Screen.width*(float)0.3/2, Screen.height* (float)0.6- Screen.height*(float)0.1/2, Screen.width*(float)0.18, Screen.height*(float)0.09), "", menuBtn)) {
			loadingStatus = true;
			Application.LoadLevel (0);
				if (PlayerPrefs.GetString ("SoundOn") == "True") {
				 
					GetComponent<AudioSource>().Play();
				}
		}

		
		// The pivot is the centre of the spinner square, whose side is 0.1 of the screen width and
		// which sits in the top-right corner: on a screen 1000 wide it is (950, 50).
		float trans_x=Screen.width-(Screen.width*(float)0.1)+(Screen.width*(float)0.1)/2;
		float trans_y=(Screen.width*(float)0.1)/2;
		if (loadingStatus) {
			
			GUIUtility.RotateAroundPivot (spinnerStep++*10,  new Vector2(trans_x,trans_y) );
			GUI.DrawTexture (new Rect (Screen.width - ((Screen.width * (float)0.1)), 0 , Screen.width * (float)0.1, Screen.width * (float)0.1), loading);
		} 
		 
	}
	
	 
}
