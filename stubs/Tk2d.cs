// Stand-in for 2D Toolkit, a renderer: its sprites, text meshes, camera and tile map hold the values the
// game sets and reads, and draw nothing.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	// Stands for the sprite collection: a sprite's id is its index here.
	public List<string> spriteNames = new List<string>();
	public int spriteId;

	public int GetSpriteIdByName(string name) { return spriteNames.IndexOf(name); }
	public void SetSprite(int newSpriteId) { spriteId = newSpriteId; }
	public void MakePixelPerfect() { transform.localScale = new Vector3(1, 1, 1); }
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
}

public class tk2dTileMap : MonoBehaviour
{
	public int width;
}

public class tk2dCameraSettings
{
	public float orthographicSize = 3.2f;
}

public class tk2dCamera : MonoBehaviour
{
	public float ZoomFactor = 1;
	public int nativeResolutionHeight = 640;
	public tk2dCameraSettings CameraSettings = new tk2dCameraSettings();

	// The orthographic view around the camera: 2 x orthographicSize / ZoomFactor high, as wide as the screen's aspect.
	public Rect ScreenExtents {
		get {
			float height = 2 * CameraSettings.orthographicSize / ZoomFactor;
			float width = height * Screen.width / Screen.height;
			return new Rect(-width / 2, -height / 2, width, height);
		}
	}
}
