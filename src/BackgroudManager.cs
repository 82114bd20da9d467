/*
 * On start, sets how the scene looks. The castle scene, when it is not the teach scene, shows
 * backgroud, gets a castle camera tint and hides the base background layer. Every other scene
 * hides backgroud and gets another tint.
 */
using System;
using UnityEngine;

public class BackgroudManager : MonoBehaviour {
	public GameObject backgroud;


	// Use this for initialization
	void Start () {
		Camera cam = GetComponentInChildren<Camera> ();
		
		//来到城堡场景
		if (GameManager.getCurrentScene ().Equals (SceneName.castle.ToString ()) && !GameManager.IS_TEACH_SCENE) {
			if (backgroud != null) {
				backgroud.SetActive (true);
			}
			if (cam != null) {
				cam.backgroundColor = new Color (0.420f, 0.616f, 0.816f, 0.51f);
			}
			GameObject originBG = GameObject.Find ("/level_base/BKLayer2WithCamera");
			if (originBG != null) {
				originBG.SetActive (false);
			}
			
			// Returning here keeps the non-castle settings below from undoing these.
			return;
		}
		
		//不在城堡场景
		if (cam != null) {
			cam.backgroundColor = new Color (0.18f, 0.553f, 0.941f, 0.47f);
		}
		
		if (backgroud != null) {
			backgroud.SetActive (false);
		}
	}
	
}
