/*
 * Deals one point of damage to the character when an object named HitBox enters this trigger.
 */
using UnityEngine;

public class Nail : MonoBehaviour {

	void OnTriggerEnter( Collider other )
    {
        if (!collider.enabled)return;
        if ( other.gameObject.name.Equals( "HitBox" ) )
        {
            GameCommonVar.getCharacterHealth().Damage(1);
            // The collider stays off until EnableEnter runs half a second later, which blocks
            // repeat hits.
            collider.enabled = false;
            this.Invoke("EnableEnter", 0.5f);
        }
    }

    void EnableEnter()
    {
        collider.enabled = true;
    }
}
