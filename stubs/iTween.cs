// Stand-in for iTween, a working replacement: ValueTo and ShakePosition add an iTween to the target that
// tweens each frame; Stop ends the target's tweens.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutBounce }
	public enum LoopType { none, pingPong }

	float from, to, duration, elapsed;
	EaseType easeType;
	LoopType loopType;
	string onupdate, oncomplete;
	Vector3 shakeAmount, shakeOrigin;
	bool shaking;
	static readonly System.Random random = new System.Random();

	// Sends onupdate(value) to the target each frame, from "from" to "to" over "time" seconds.
	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.from = Convert.ToSingle(args["from"]);
		tween.to = Convert.ToSingle(args["to"]);
		tween.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.easeType = args.ContainsKey("easeType") ? (EaseType)args["easeType"] : EaseType.linear;
		tween.loopType = args.ContainsKey("loopType") ? (LoopType)args["loopType"] : LoopType.none;
		tween.onupdate = args["onupdate"] as string;
		tween.oncomplete = args["oncomplete"] as string;
	}

	// Moves the target by random offsets within amount, and puts it back where it was after time seconds.
	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.shaking = true;
		tween.shakeAmount = amount;
		tween.shakeOrigin = target.transform.position;
		tween.duration = time;
	}

	public static void Stop(GameObject target)
	{
		foreach (Component tween in target.components.FindAll(c => c is iTween))
			Destroy(tween);
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		bool done = loopType == LoopType.none && elapsed >= duration;
		if (shaking) {
			transform.position = done ? shakeOrigin : new Vector3(shakeOrigin.x + Offset(shakeAmount.x), shakeOrigin.y + Offset(shakeAmount.y), shakeOrigin.z + Offset(shakeAmount.z));
		} else {
			float t = Math.Min(elapsed / duration, 1f);
			if (loopType == LoopType.pingPong) {
				float cycle = elapsed / duration % 2;
				t = cycle <= 1 ? cycle : 2 - cycle;
			}
			if (onupdate != null)
				gameObject.SendMessage(onupdate, from + (to - from) * Ease(t), SendMessageOptions.DontRequireReceiver);
		}
		if (done && this) {
			Destroy(this);
			if (oncomplete != null)
				gameObject.SendMessage(oncomplete, SendMessageOptions.DontRequireReceiver);
		}
	}

	static float Offset(float amount) { return (float)(random.NextDouble() * 2 - 1) * amount; }

	float Ease(float t)
	{
		if (easeType == EaseType.linear)
			return t;
		// Bounces on the way in: four parabolas, each lower than the one before.
		const float n = 7.5625f, d = 2.75f;
		if (t < 1 / d)
			return n * t * t;
		if (t < 2 / d)
			return n * (t -= 1.5f / d) * t + 0.75f;
		if (t < 2.5f / d)
			return n * (t -= 2.25f / d) * t + 0.9375f;
		return n * (t -= 2.625f / d) * t + 0.984375f;
	}
}
