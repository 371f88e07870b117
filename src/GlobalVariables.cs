/*
 * Holds static level and health values; levelNo starts at 1.
 */
using UnityEngine;

public class GlobalVariables : MonoBehaviour {

	public static int levelNo = 1;
	public static int healthValue;
	public static int healthIncrement;
}
