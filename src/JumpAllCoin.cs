/*
 * Makes the pooled coin sprites under this object bob and spin. Start builds the frame names
 * coin_01 to coin_04, caches the character and every child EnableInScreenSprit, then starts an
 * iTween value tween that ping-pongs from 0 to jumpHeight with bounce easing. The tween calls
 * onItweenUpdate on each update with the current height.
 */
using System.Collections;
using UnityEngine;

public class JumpAllCoin : MonoBehaviour {

	public const int coins_num = 4;
	private EnableInScreenSprit[] pooledCoins;
	public float time = 0.5f;
	public float jumpHeight = 0.16f;
	private float startTime;
	public int coinsFrameNum = 6; //eachpicture=1000/frame 
	private int curSpriteId;
	private string[] coinsName;
	private Vector3 tmpV;
	private GameObject character;

	void Start () {
		startTime = Time.time;
		coinsName = new string[coins_num];
		for(int i = 0; i < coins_num; i ++){
			coinsName[i] = "coin_0" + (i+1);
		}
		
		tmpV = new Vector3(0, 0);
		character = GameCommonVar.getCharacter();
		pooledCoins = this.gameObject.GetComponentsInChildren<EnableInScreenSprit>();
		
		Hashtable args_l = new Hashtable();
		args_l.Add("from",0);
		args_l.Add("to", jumpHeight);
		args_l.Add("time",time);
		args_l.Add("easeType",iTween.EaseType.easeOutBounce);
		args_l.Add("loopType",iTween.LoopType.pingPong);
		args_l.Add("onupdate","onItweenUpdate");
		args_l.Add("oncomplete", "onFItweenCompelte");
		iTween.ValueTo(this.gameObject,args_l);
	}
	
	void onItweenUpdate(float value){

		// On low-performance devices the tween is stopped at its first update, so the coins stay
		// still and unanimated.
		if(GameManager.sIsLowPerformanceDevice){
			iTween.Stop(this.gameObject); 
			return;
		}	
		float elapsedMs = (Time.time-startTime)*1000;
		bool needChangeFrames = false;
		// Integer division sets the frame period, so coinsFrameNum must be above zero; for
		// example, 6 gives 1000/6 = 166 ms.
		if(elapsedMs >= (1000/coinsFrameNum)){
			startTime = Time.time;
			needChangeFrames = true;
		}

		foreach(EnableInScreenSprit pooledSprit in pooledCoins){
			float distance = pooledSprit.transform.position.x - character.transform.position.x;
			// Coins with no child, or with an inactive child, are neither moved nor re-framed.
			if(pooledSprit.transform.childCount <= 0){
				continue;
			}
			GameObject childGameObject = pooledSprit.transform.GetChild(0).gameObject;
			if(!childGameObject.activeSelf){
				continue;
			}
			
			// The height is MyY plus the tween value, so it is set fresh on each update rather
			// than added on.
			tmpV.Set(pooledSprit.transform.position.x,pooledSprit.MyY + value,pooledSprit.transform.position.z);
			pooledSprit.transform.position = tmpV;
			
			if(needChangeFrames){
				var spriteC = childGameObject.GetComponent<tk2dSprite>();
				if(spriteC != null){
					int id = spriteC.GetSpriteIdByName(coinsName[curSpriteId]) ;
					spriteC.SetSprite(id);
				}
			}
		}
	
		if(needChangeFrames) curSpriteId ++;
		// Wraps the frame index to 0..3, so 3 advances to 4 and then becomes 0.
		curSpriteId = curSpriteId % coins_num;
	}
}
