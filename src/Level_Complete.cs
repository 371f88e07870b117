/*
 * Draws the level-complete screen while the scene named "Level Comp" is loaded, with the same
 * backdrop and message layout as the game-over screen. It has buttons to retry the current level,
 * to go back to scene 0, or to go on to the next level. The click sound plays before the scene
 * load, and any button sets loadingStatus so that the spinner is drawn in the top-right corner on
 * later GUI passes.
 */
using UnityEngine;
 
	
	public class Level_Complete : MonoBehaviour {
	[ExecuteInEditMode]
	public Texture2D logo;
		
		[ExecuteInEditMode]
		public Texture2D text;

		[ExecuteInEditMode]
		public Texture2D loading;
	bool loadingStatus;
	int spinnerStep=0;
		public GUIStyle retryBtn;
		
		public GUIStyle menuBtn;
		
		public GUIStyle nextBtn;
		
 
		
		void Start(){
			loadingStatus=false;
		}
		void OnGUI () {
		if (Application.loadedLevelName != "Level Comp") {
			return;
		}
		
			 
			Color old=GUI.color;
			GUI.color=new Color (0,0,0,(float)0.6);
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), logo);
			GUI.color=old;
		
 		
			GUI.DrawTexture (new Rect (Screen.width* (float)0.5 - Screen.width*(float)0.5/2, Screen.height* (float)0.5 - Screen.height*(float)0.6/2, Screen.width*(float)0.5, Screen.height*(float)0.6), text);
			
 			
			//retry  button

			if (GUI.Button (new Rect (Screen.width* (float)0.45 - Screen.width*(float)0.3/2, Screen.height* (float)0.63 - Screen.height*(float)0.1/2, Screen.width*(float)0.18, Screen.height*(float)0.09), "", retryBtn)) {
		
				if (PlayerPrefs.GetString ("SoundOn") == "True") {
				 
					GetComponent<AudioSource>().Play();
				}
					loadingStatus=true;
				Application.LoadLevel (Menu_GUI.LevelNo);
			}
		
			
			//Menu button
			
			if (GUI.Button(new Rect(Screen.width*(float)0.67-Screen.width*(float)0.3/2,Screen.height*(float)0.63-Screen.height*(float)0.1/2,Screen.width*(float)0.18,Screen.height*(float)0.09),"",menuBtn)) {
					
				if (PlayerPrefs.GetString ("SoundOn") == "True") {
				 
					GetComponent<AudioSource>().Play();
				}
				loadingStatus=true;
				Application.LoadLevel(0);
			}
		
			//next
			if (GUI.Button(new Rect(Screen.width*(float)0.55-Screen.width*(float)0.3/2,Screen.height*(float)0.47-Screen.height*(float)0.1/2,Screen.width*(float)0.18,Screen.height*(float)0.09),"",nextBtn)) {
				
				if (PlayerPrefs.GetString ("SoundOn") == "True") {
				 
					GetComponent<AudioSource>().Play();
				}
				loadingStatus = true;
				// Advances the shared level number, which is also the scene build index, and wraps
				// past 6 back to 1: from 6 it goes to 7, is reset to 1, and scene 1 loads.
				Menu_GUI.LevelNo++;
				if (Menu_GUI.LevelNo > 6) {
					Menu_GUI.LevelNo = 1;
				}
				Application.LoadLevel (Menu_GUI.LevelNo);
			}
		 
		
 
			// The spinner's pivot is the centre of the square of side 0.1 screen width drawn at
			// the top-right; each GUI pass rotates it 10 degrees further than the one before.
			float trans_x=Screen.width-(Screen.width*(float)0.1)+(Screen.width*(float)0.1)/2;
			float trans_y=(Screen.width*(float)0.1)/2;
			if (loadingStatus) {
				
				GUIUtility.RotateAroundPivot (spinnerStep++*10,  new Vector2(trans_x,trans_y) );
				GUI.DrawTexture (new Rect (Screen.width - ((Screen.width * (float)0.1)), 0 , Screen.width * (float)0.1, Screen.width * (float)0.1), loading);
			} 
		 
		}
		
	}
