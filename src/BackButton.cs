/*
 * Passes a back action to gameManager, except while a dialog is showing.
 */
using UnityEngine;

public class BackButton : MonoBehaviour 
{

	public GameObject gameManager; 

	void onBackButton()
	{
		if (DialogHelper.isShowing) {
			return;
		}

		gameManager.SendMessage ("OnLevelSenseBack", SendMessageOptions.DontRequireReceiver);
	}
}
