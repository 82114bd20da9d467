using UnityEngine;

//the tutorial's speech bubble
public class PopBubble : MonoBehaviour {
	public tk2dTextMesh text;
	public Transform arrow;
	public GameObject blackBack;

	public void SetText (string content) {
		text.text = content;
	}

	//the arrow is drawn pointing right; a negative x scale turns it left
	public void SetPointIsLeft (bool pointIsLeft) {
		arrow.localScale = new Vector3(pointIsLeft ? -1 : 1, 1, 1);
	}

	public void EnableBlackBack (bool enable) {
		blackBack.SetActive(enable);
	}

	//puts the black back under go, just behind it
	public void SetParentForZOrder (GameObject go) {
		blackBack.transform.parent = go.transform;
		Vector3 pos = go.transform.position;
		blackBack.transform.position = new Vector3(pos.x, pos.y, pos.z + 0.1f);
	}
}
