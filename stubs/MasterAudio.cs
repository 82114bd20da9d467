// Stand-in for Master Audio, an audio device: PlaySound logs the sound and keeps its name in played.
using System.Collections.Generic;
using UnityEngine;

public static class MasterAudio
{
	public static readonly List<string> played = new List<string>();

	public static void PlaySound(string soundName)
	{
		played.Add(soundName);
		Debug.Log("MasterAudio plays " + soundName);
	}
}
