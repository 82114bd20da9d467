/*
 * Records its object's y position once, when Start runs.
 */
using UnityEngine;

public class EnableInScreenSprit : MonoBehaviour {
	public float MyY;

	void Start () {
		MyY = transform.position.y;
	}
}
