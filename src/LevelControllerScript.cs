/*
 * Shows the level object at index GlobalVariables.levelNo - 1, and each frame switches to it when
 * that number changes.
 */
using UnityEngine;

public class LevelControllerScript : MonoBehaviour {

	public GameObject[] levels;

	// Use this for initialization
	void Start () {
		activeLevel(GlobalVariables.levelNo-1);
	}
	
	// Update is called once per frame
	void Update () {

		checkActiveLevel();
	}

	void resetAllLevel(){
		for (var i=0;i<levels.Length;i++)
			levels[i].SetActive(false);
	}

	void activeLevel(int level){
		levels[level].SetActive(true);
	}

	void checkActiveLevel(){
		// Level numbers beyond the length of the array are skipped here.
		if (GlobalVariables.levelNo <= levels.Length && ! levels[GlobalVariables.levelNo-1].activeSelf){
			resetAllLevel();
			activeLevel(GlobalVariables.levelNo-1);
		}
	}
}
