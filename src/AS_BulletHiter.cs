/*
 * Holds one static int, totalDestoryEnemy, shared by every scene.
 */
using UnityEngine;

public class AS_BulletHiter : MonoBehaviour {

	public static int totalDestoryEnemy;
}
