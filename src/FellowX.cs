/*
 * Moves this camera along x to follow mario2Fellow, only while it moves right, and stops at the
 * end of the tile map. Start looks up the tile map and the camera. The first Update turns the map
 * width into world units and works out the furthest x the camera may reach. After that, each frame
 * the camera either stays put, is clamped at that limit, or moves toward the target.
 */
using UnityEngine;

public class FellowX : MonoBehaviour {
	public Transform mario2Fellow;
	private Transform thisTransform;
	private Vector2 velocity;
	private float mOffset;
	private float smoothTime = 0.3f;

	public float scaleFactor = 1f;
	public bool useOffet = true;
	public float screenPercent = 4;
	public bool useSmoothing;

	private tk2dTileMap mTileMap;

	private float targetOldX;
	private float targetNewX;
	private float MIN_MOVE_IN_X = 0.01f;

	private float mMapLong;
	private float mWholeScreenWidth;
	private float mNeverBigThanThisPos;

	void Start() {
		newPos = new Vector3 ( 0 , 0, 0 );
		GameObject tMapObj = GameObject.Find ("/TileMap");
		if (tMapObj == null) { //only for plugin
			tMapObj = GameObject.Find ("/map/TileMap");
		}
		if (tMapObj == null) { //only for plugin
			tMapObj = GameObject.Find ("/Map/TileMap");
		}
		if (tMapObj == null) {
			// With no tile map, Update treats the map as endless, so the clamp never applies.
			Debug.LogError("mTileMap is null");
		} else {
			mTileMap = tMapObj.GetComponent<tk2dTileMap>();
		}


		cam2dtk = GetComponent<tk2dCamera> ();
		zoomFactor = cam2dtk.ZoomFactor;

		targetNewX = targetOldX = mario2Fellow.position.x;
		thisTransform = transform;
		velocity = new Vector2(0.5f, 0.5f);
	}

	tk2dCamera cam2dtk;
	float zoomFactor = 1; 

	void Update() {
		// Measuring happens once, on the first Update while mMapLong is still zero.
		if (mMapLong == 0) {
			mOffset = -1 * cam2dtk.ScreenExtents.width / screenPercent;
			mWholeScreenWidth = cam2dtk.ScreenExtents.width;
			if (mTileMap != null) {
				mMapLong = mTileMap.width * 8;
				// Example: 100 tiles give 800; with nativeResolutionHeight 960 and
				// orthographicSize 4.8 the ratio is 480 / 4.8 = 100, so the map is 8 world units
				// long.
				float tileMapWidthRatio = (cam2dtk.nativeResolutionHeight / 2) / cam2dtk.CameraSettings.orthographicSize; //640x960 is the ratio that the true coordinates of game shown on an iPhone4s
				mMapLong = mMapLong / tileMapWidthRatio;
				mNeverBigThanThisPos = mMapLong - mWholeScreenWidth;
			} else {
				mMapLong = mNeverBigThanThisPos = int.MaxValue;
			}
		}

		if (mario2Fellow) {
			targetNewX = mario2Fellow.position.x;

			float targetVel = (targetNewX - targetOldX);
			// A move to the left returns without updating targetOldX, so later frames compare
			// against the last rightward position.
			if(targetVel < 0)
			{
			 	return;
			 } else if(transform.position.x >= mNeverBigThanThisPos){
				newPos.Set(mNeverBigThanThisPos, transform.position.y, transform.position.z); 
				transform.position = newPos;
			} else {
			  //fix: if the mario enter the first screen , do not let him out him , as if there was a wall that inpassed
			  float screenWidthForThisCamera = mWholeScreenWidth / screenPercent;
			 // With screenPercent 4, a target in the first quarter screen width leaves the camera
			 // still, but its position is still recorded.
			 if (targetNewX < screenWidthForThisCamera) {
				 targetOldX = targetNewX;
			 } else{
			  var targetPos = Vector2.zero;

				if(useSmoothing) {
					// Max keeps the target from pulling the camera left. mOffset is negative, so
					// the camera trails the target by a fraction of the screen width.
					float targetX = Mathf.Max(thisTransform.position.x, (mario2Fellow.position.x / scaleFactor));
					if(useOffet) {
						targetX += mOffset; //偏移位置
					}

					targetPos.x = Mathf.SmoothDamp(thisTransform.position.x, targetX, ref velocity.x, smoothTime);
					targetPos.y = thisTransform.position.y;
				} else {
					targetPos.x = mario2Fellow.position.x;
					// Without smoothing, x copies the target exactly and mOffset shifts y instead.
					targetPos.y = mario2Fellow.position.y + mOffset;
			  }

				newPos.Set(targetPos.x, targetPos.y, transform.position.z); 

				transform.position = Vector3.Slerp(transform.position, newPos, Time.time);
				
				targetOldX = targetNewX;
			  }
			}
		}
	}

	private Vector3 newPos;
}
