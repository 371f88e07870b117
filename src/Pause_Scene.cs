/*
 * Handles the in-level pause, resume, next-level, home and replay buttons. They work through the
 * static flags isPause and isComp and through the shared state in GlobalVariables,
 * FPSInputController and Gun, which resetVariables puts back to starting values.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Pause_Scene : MonoBehaviour {
	[ExecuteInEditMode]
	public Texture2D logo;
	[ExecuteInEditMode]
	public Texture2D massage;
	
	public GUIStyle resumeBtn;
	public GUIStyle menuBtn;
	public GameObject pauseScene;
	public GameObject compScene;
	public GameObject levelMenu;
	public GameObject gunView;
	public GameObject levelFailed;
	public GameObject loadingObj;
	public static bool isPause = false;
	public static bool isComp;
	public Text levelText;
	
	void Start(){
		levelText.text = "Level: " + GlobalVariables.levelNo;
	}

	void OnGUI () {

		// Runs once per pause, because the pauseScene check stops it repeating, and it never opens
		// over a completed or failed level.
		if (isPause==true && isComp == false && levelFailed.activeSelf == false && pauseScene.activeSelf == false){
			FPSInputController.isZoom = false;
			pauseScene.SetActive(true);
			levelMenu.SetActive(false);
			Time.timeScale = 0;
		}
	}

	public void pauseBtnScript(){
		isPause = true;
	}

	public void resumeBtnScript(){
		
		isPause =false;
		resetVariables();	
		if (Gun.Zooming == true) {
			FPSInputController.isZoom = true;
		}
		pauseScene.SetActive(false);
		levelMenu.SetActive(true);
		Time.timeScale = 1;

}
	public void nextBtnScript () {
		// Time has to run before the wait, because WaitForSeconds uses scaled time and would never
		// finish at a time scale of 0.
		Time.timeScale = 1;
		loadingObj.SetActive (true);
		compScene.SetActive (false);
	
		StartCoroutine(waitForNext(2));
	}
	
	void loadNextLevel () {
		
		resetVariables ();
		// Raising the level number makes LevelControllerScript switch the active level object on
		// its next Update.
		GlobalVariables.levelNo++;
		GlobalVariables.healthValue = 0;

		levelMenu.SetActive(true);
		levelText.text = "Level: " + GlobalVariables.levelNo;
	}
	private  IEnumerator waitForNext(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		loadingObj.SetActive (false);
		loadNextLevel ();
	}
	
	void resetVariables () {
		Time.timeScale = 1;
		AS_BulletHiter.totalDestoryEnemy = 0;
		isPause = false;
		isComp = false;
		GlobalVariables.healthIncrement = 1;
		FPSInputController.isZoom = false;
		FPSInputController.isZoomBtnPress = false;
		FPSInputController.isShootBtnPress = false;
		FPSInputController.isUp = false;
		GlobalVariables.healthValue = 0;
		Gun.AmmoIn=1;
	}

	public void homeBtnScript () {
		resetVariables ();
		Time.timeScale = 1;
		Application.LoadLevel(0);
		levelMenu.SetActive (true);
		GlobalVariables.levelNo = 1;
		// Depends on Menu_GUI having run Start earlier, so that its static adScript is set.
		Menu_GUI.adScript.ShowInterstitial ();

	}
	
	public void replayBtnScript () {

		isPause = false;
		pauseScene.SetActive(false);
		Time.timeScale = 1;
		resetVariables ();
		// Replay always reloads the scene named "level1", whatever the current level is.
		Application.LoadLevel("level1");
		levelMenu.SetActive(true);

		
	}

}
