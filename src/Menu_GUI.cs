/*
 * Runs the main menu. On start it applies the stored sound setting and requests banner and
 * interstitial ads, and its public methods handle the sound, play, share, more and exit-dialog
 * buttons. LevelNo and adScript are static, so the other screens can read the chosen level and
 * show interstitials once this scene has run Start.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class Menu_GUI : MonoBehaviour {

	public Text soundText;
	public Texture2D logo;
	public Texture2D background;
	public Texture2D exit;
	public Texture2D loading;
	public GUIStyle playBtn;
	public GUIStyle yes;
	public GUIStyle no;
	public GUIStyle shareBtn;
	public GUIStyle moreBtn;
	bool loadingStatus;
	public static bool isQuit;
	public GUIStyle soundOn;
	public GUIStyle soundOff;
	public GameObject audioBg;
	public GameObject menuObj;
	public GameObject loadingObj;
	public GameObject exitDialog;

	/// <summary>
	/// Set from ad in showAdmobAd and null until then, so other scenes must not use it before this
	/// menu's Start has run.
	/// </summary>
	public static GoogleMobileAdsDemoScript adScript;
	public GoogleMobileAdsDemoScript ad;
	void Start(){
		setAudioBg ();

		loadingStatus = false;

		//admob

		showAdmobAd ();
	}
	void showAdmobAd(){
		adScript = ad;
		adScript.RequestInterstitial();
		ad.RequestBanner (GoogleMobileAds.Api.AdPosition.Bottom);
	}

	/// <summary>
	/// Shared level number; the other screens use it as the build index of the level scene to load.
	/// </summary>
	public static int LevelNo = 1;

	public void setAudioBg(){

		// A missing preference is seeded as "True", so sound starts on.
		if (PlayerPrefs.GetString ("SoundOn") == string.Empty || PlayerPrefs.GetString("SoundOn") == null ) {
			soundText.text = "SOUND ON";
			PlayerPrefs.SetString ("SoundOn", "True");
			PlayerPrefs.Save();
		}
		// The label names the action the button will take, so it reads "SOUND OFF" while sound is
		// on.
		if (PlayerPrefs.GetString ("SoundOn") == "True") {
			soundText.text = "SOUND OFF";
			audioBg.SetActive (true);
		} else {
			soundText.text = "SOUND ON";
			audioBg.SetActive (false);
		}
	}

	void Update () {
		
		// Esc functionality
		if(Input.GetKeyDown(KeyCode.Escape)){
			// Escape toggles the exit dialog; an interstitial is shown only when the dialog opens.
			if(exitDialog.activeSelf){
				exitDialog.SetActive(false);
			}
			else{
				exitDialog.SetActive(true);
				adScript.ShowInterstitial();
			}
		}
	}

	public void soundBtnScript(){
		if (PlayerPrefs.GetString ("SoundOn") == "True") {
			soundText.text = "SOUND ON";
			PlayerPrefs.SetString ("SoundOn","False");
			PlayerPrefs.Save();
			audioBg.SetActive(false);
			adScript.ShowInterstitial();
		} else {
			soundText.text = "SOUND OFF";
			PlayerPrefs.SetString ("SoundOn","True");
			PlayerPrefs.Save();
			audioBg.SetActive(true);
			
		}
	}

	public void playBtnScript () {
		menuObj.SetActive (false);
		loadingObj.SetActive (true);
		if (PlayerPrefs.GetString ("SoundOn") == "True") {
		 
			GetComponent<AudioSource>().Play();
		}
		loadingStatus=true;
		
		Application.LoadLevel (1);
		adScript.ShowInterstitial();
	}

	public void shareBtnScript () {
		if (PlayerPrefs.GetString ("SoundOn") == "True") {
		 
			GetComponent<AudioSource>().Play();
		}
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.sniper.shooter");
	}
	
	public void moreBtnScript () {
		if (PlayerPrefs.GetString ("SoundOn") == "True") {
		 
			GetComponent<AudioSource>().Play();
		}
		Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
	}
	public void yesBtnScript () {
		Application.Quit();
	}
	
	public void noBtnScript () {
		exitDialog.SetActive (false);
	}


}
