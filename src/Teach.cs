/*
 * Tutorial trigger that shows a hint bubble when the character walks into it. By teachType it
 * finds a target object by scene path and shows that object's "PopBubble" child with the chosen
 * text, arrow side and backdrop. The static sCurrentTeachType and sCurrentTeachPop track the one
 * bubble on screen. Entering a new trigger hides the previous bubble through TryToReset, and other
 * code can call TryToReset with its own type. Types with no case here, such as boss or eatProp,
 * find nothing and show nothing.
 */
using UnityEngine;

public class Teach : MonoBehaviour {
	public TeachType teachType;
	public enum TeachType{
		none,
		left,
		right,
		jump,
		doubleJump,
		eatCoins,
		hitBrick,
		eatProp,
		killEnemy,
		shoot,
		prop,
		boss,
		boss_safe
	}
	public GameObject stepLeft;
	bool hasDoTeach;
	public static TeachType sCurrentTeachType = TeachType.none;
	public static GameObject sCurrentTeachPop;
	
	/// <summary>
	/// Acts only in the teach scene, and only if the given type is the one now shown, so a reset
	/// meant for an already-replaced hint does nothing.
	/// </summary>
	public static void TryToReset(TeachType type){
		if(GameManager.IS_TEACH_SCENE){
			if(sCurrentTeachType == type){
				ResetCurrentTeachType();
			}
		}
		
	}
	public static void ResetCurrentTeachType(){
		if(sCurrentTeachType != TeachType.none) {
			if(sCurrentTeachPop != null){
				sCurrentTeachPop.SetActive(false);
				sCurrentTeachPop = null;
			}
		}
		
		sCurrentTeachType = TeachType.none;
	}

	void OnTriggerEnter(Collider other){
		if(hasDoTeach){
			return;
		}
		
		// Only a collider whose parent is named "aCharacter" gets past this check.
		if(other != null && other.transform.parent != null && other.transform.parent.name.Equals("aCharacter")){
			
		}else {
			return;
		}
		
		// Outside the teach scene this reset does nothing, so an earlier bubble stays visible.
		if(sCurrentTeachType != TeachType.none){
			TryToReset(sCurrentTeachType);
		}
		
		GameObject focusGo = null;
		string text = null;
		bool enableBlackBack = false;
		bool pointIsLeft = false;
		
		
		switch(teachType){
			case TeachType.left :
				focusGo = GameObject.Find("/level_base/tk2dCamera/ControlButtons/left");
				text = "TAP TO RUN LEFT!";
				enableBlackBack = true;
				pointIsLeft = true;
				break;
			case TeachType.right : 
				focusGo = GameObject.Find("/level_base/tk2dCamera/ControlButtons/right");
				text = "TAP TO RUN RIGHT!";
				enableBlackBack = true;
				pointIsLeft = true;
				break;
			case TeachType.jump : 
				focusGo = GameObject.Find("/level_base/tk2dCamera/ControlButtons2/jump");
				text = "TAP TO JUMP!";
				enableBlackBack = true;
				pointIsLeft = false;
				break;
			case TeachType.doubleJump : 
				focusGo = GameObject.Find("/level_base/tk2dCamera/ControlButtons2/jump");
				text = "DOUBLE TAP \n TO JUMP HIGHER!";
				enableBlackBack = true;
				pointIsLeft = false;
				break;
			case TeachType.eatCoins : 
				focusGo = GameObject.Find("/TileMap Render Data/coin/Chunk 0 6");
				text = "COLLECT COINS!";
				pointIsLeft = true;
				break;
			case TeachType.hitBrick :
				focusGo = GameObject.Find("/TileMap Render Data/brick/Chunk 1 9");
				text = "JUMP TO BREAK THE BRICK!";
				pointIsLeft = true;
				break;
			case TeachType.killEnemy : 
				focusGo = GameObject.Find("/enemys/PooledRedMushroomTeach0/red_mushroom");
				text = "TREAD THE ENEMY";
				pointIsLeft = true;
				break;
			case TeachType.shoot :
				focusGo = GameObject.Find("/level_base/tk2dCamera/ControlButtons2/shoot");
				text = "TAP TO SHOOT!";
				enableBlackBack = true;
				pointIsLeft = false;
				break;
			case TeachType.prop : 
				// The pocket hint appears only while the pocket's count is active; otherwise
				// nothing shows and the trigger can fire again later.
				GameObject go = GameObject.Find("/level_base/tk2dCamera/Prop_buttons/pocket/num");
				if(go != null && go.activeInHierarchy){
					focusGo = GameObject.Find("/level_base/tk2dCamera/Prop_buttons");
					text = "TAP TO OPEN THIS POCKET!";
					enableBlackBack = true;
					pointIsLeft = false;
				}
				
				break;
			case TeachType.boss_safe :
				focusGo = GameObject.Find("/KaijiaBoss/boss_with_platform/step_left");
				// Falls back to the inspector-assigned stepLeft when the path lookup fails.
				if(focusGo == null){
					focusGo = stepLeft;
				}
				enableBlackBack = false;
				pointIsLeft = true;
				text = "STAND HERE AVOID BOSS!";
				break;
		}
		

		if(focusGo != null){
			Transform popTran = focusGo.transform.Find("PopBubble");
			if(popTran != null){
				// Set only after a bubble is found, so a failed lookup leaves the trigger armed
				// for a later entry.
				hasDoTeach = true;
				sCurrentTeachType = teachType;
				sCurrentTeachPop = popTran.gameObject;
				PopBubble popBubble = popTran.GetComponent<PopBubble>();
				if(popBubble != null){
					if(enableBlackBack){
						// Reparents for z-order only when the dark backdrop is used.
						popBubble.SetParentForZOrder(focusGo);	
					}
					popBubble.SetText(text);
					popBubble.SetPointIsLeft(pointIsLeft);
					popBubble.EnableBlackBack(enableBlackBack);
				}
				popTran.gameObject.SetActive(true);
				
			}
		}
		
	}
	
}
