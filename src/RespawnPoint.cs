using UnityEngine;

public class RespawnPoint : MonoBehaviour {

	//brings the character back at "at", or at the scene's respawn point when it is null
	public static void Respawn (Transform at) {
		if (at == null) {
			at = ((RespawnPoint) FindObjectOfType(typeof(RespawnPoint))).transform;
		}
		GameObject character = GameCommonVar.getCharacter();
		character.transform.position = at.position;
		character.SetActive(true);
		CharacterHealth health = character.GetComponent<CharacterHealth>();
		health.health = health.maxHealth;
	}
}
