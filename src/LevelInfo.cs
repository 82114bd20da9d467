/*
 * Per-level inspector data: a number that defaults to -1, and a time.
 */
using UnityEngine;

public class LevelInfo : MonoBehaviour {
	
	public int levelNum = -1;
	public float levelTime = 250f;
	
}
