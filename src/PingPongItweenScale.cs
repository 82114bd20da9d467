/*
 * While its object is enabled, iTween drives a value back and forth between 1 and maxScale in a
 * linear ping-pong loop. Each update sets the object's x and y scale to that value.
 */
using System.Collections;
using UnityEngine;

//pulses its object's scale while enabled
public class PingPongItweenScale : MonoBehaviour {
	public float maxScale = 1.2f;
	public float time = 0.5f;

	void OnEnable () {
		Hashtable args = new Hashtable();
		args.Add("from", 1f);
		args.Add("to", maxScale);
		args.Add("time", time);
		args.Add("easeType", iTween.EaseType.linear);
		args.Add("loopType", iTween.LoopType.pingPong);
		args.Add("onupdate", "onScaleUpdate");
		iTween.ValueTo(gameObject, args);
	}

	void OnDisable () {
		// Stops the looping tween when the object is disabled, so the tween does not keep running.
		iTween.Stop(gameObject);
	}

	void onScaleUpdate (float value) {
		// Keeps z at 1, so only the flat sprite's width and height pulse.
		transform.localScale = new Vector3(value, value, 1);
	}
}
