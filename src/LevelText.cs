/*
 * Shows the current level number on a text mesh, or hides the parent object and word sprite when
 * the stored level number is negative.
 */
using UnityEngine;

public class LevelText : MonoBehaviour
{

    public tk2dTextMesh levelText;
    public tk2dSprite wordSprit;

    void Start()
    {

        int levelNum = GameCommonVar.getLevelInfo().levelNum;
        if ( levelNum < 0 )
        {
            transform.parent.gameObject.SetActive(false);
            if (wordSprit)
            {
                wordSprit.gameObject.SetActive(false);
            }
            
        }
        else
        {
            transform.parent.gameObject.SetActive(true);
            // The stored number is zero-based, so level 4 shows as "05", padded to a left-aligned
            // 10-character field.
            levelText.text = string.Format("{0,-10:D2}", GameCommonVar.getLevelInfo().levelNum + 1);
        }
    }
}
