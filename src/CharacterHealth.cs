/*
 * Keeps the character's health, which is full at Start and lowered by Damage but never below zero.
 */
using UnityEngine;

public class CharacterHealth : MonoBehaviour {
	public int maxHealth = 3;
	public int health;

	void Start () {
		health = maxHealth;
	}

	public void Damage (int num) {
		health = Mathf.Max(0, health - num);
	}
}
