// Stand-in for the Unity engine's player loop and static services (Time, Application, PlayerPrefs, Debug,
// Screen, ...). Engine.Tick is not Unity's: it is the host's frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; public float time; }
		internal class Pending { public MonoBehaviour owner; public string method; public float due; }

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		static int frame;

		// One frame: game time moves on by seconds x Time.timeScale, new behaviours start, every live behaviour
		// updates, then the Invokes and coroutines that are due run.
		public static void Tick(float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject root in roots.ToArray())
				foreach (GameObject g in root.Tree())
					all.AddRange(g.Behaviours());
			foreach (MonoBehaviour b in all)
				if (b.IsLive && !b.started) {
					b.started = true;
					b.Call("Start", null);
				}
			foreach (MonoBehaviour b in all)
				if (b.IsLive && b.started)
					b.Call("Update", null);
			foreach (Pending p in invokes.FindAll(p => p.due <= Time.time)) {
				invokes.Remove(p);
				if (!p.owner.destroyed)
					p.owner.Call(p.method, null);
			}
			foreach (Routine r in routines.FindAll(r => r.frame <= frame && r.time <= Time.time)) {
				if (routines.Remove(r))
					Resume(r);
			}
		}

		// Runs a coroutine up to its next yield and keeps it while it has more to do.
		internal static void Resume(Routine r)
		{
			if (!r.owner.gameObject.activeInHierarchy || !r.body.MoveNext())
				return;
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.frame = frame + 1;
			r.time = wait == null ? 0 : Time.time + wait.seconds;
			routines.Add(r);
		}

		// Drops the coroutines of inactive or destroyed objects, and the Invokes of destroyed ones.
		internal static void Forget()
		{
			routines.RemoveAll(r => r.owner.destroyed || !r.owner.gameObject.activeInHierarchy);
			invokes.RemoveAll(p => p.owner.destroyed);
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public enum RuntimePlatform { IPhonePlayer, Android, LinuxPlayer }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string bundleIdentifier = "com.example.platformer";
		public static string loadedLevelName { get; private set; }
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

		// Destroys every object of the scene; the host then builds the new one.
		public static void LoadLevel(string name)
		{
			foreach (GameObject root in Engine.roots.ToArray())
				Object.Destroy(root);
			loadedLevelName = name;
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) { int v; return ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Screen
	{
		public static int width = 960;
		public static int height = 640;
	}

	public static class SystemInfo
	{
		public static int systemMemorySize = 2048;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class Mathf
	{
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }

		// Critically damped spring towards target over Time.deltaTime, as Unity documents it.
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
		{
			float omega = 2f / Max(0.0001f, smoothTime);
			float x = omega * Time.deltaTime;
			float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			float change = current - target;
			float temp = (currentVelocity + omega * change) * Time.deltaTime;
			currentVelocity = (currentVelocity - omega * temp) * exp;
			float output = target + (change + temp) * exp;
			if (target - current > 0 == output > target) {
				output = target;
				currentVelocity = 0;
			}
			return output;
		}
	}
}
