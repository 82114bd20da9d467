/*
 * Holds the one current dialog and its type. DestroyDialog destroys the dialog and resets all
 * three fields.
 */
using UnityEngine;

public static class DialogHelper {
	public static bool isShowing;
	public static int sType;
	public static GameObject sDialog;

	public static void DestroyDialog () {
		Object.Destroy(sDialog);
		sDialog = null;
		sType = 0;
		isShowing = false;
	}
}
