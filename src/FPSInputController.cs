/*
 * Holds four static bool flags that any script can read or set.
 */
using UnityEngine;

public class FPSInputController : MonoBehaviour {

	public static bool isZoom;
	public static bool isZoomBtnPress;
	public static bool isShootBtnPress;
	public static bool isUp;
}
