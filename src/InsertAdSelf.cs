using UnityEngine;

//the game's own full-screen ad
public class InsertAdSelf : MonoBehaviour {
	public GameObject panel;

	public void ShowMyselfInsertAd () {
		panel.SetActive(true);
	}
}
