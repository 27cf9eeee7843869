using System;
using UnityEngine;

/// <summary>
///  To be attached to the topmost transform GameObject.
///  The script searches through every SpriteRenderer in children 
///  and assigns new sprites based SkinSheetName
/// </summary>
public class ReSkinAnimationScript : MonoBehaviour
{

    public string SkinSheetNameIdle;
    public string SkinSheetNameWalk;

    /// <summary>
    /// This runs after animation every frame, so it replaces whatever sprite the animator has just
    /// set.
    /// </summary>
    void LateUpdate()
    {
        var allSpritesIdle = Resources.LoadAll<Sprite>("SpriteSheets/" + SkinSheetNameIdle);
        var allSpritesWalk = Resources.LoadAll<Sprite>("SpriteSheets/" + SkinSheetNameWalk);
        
        foreach (SpriteRenderer spriteRenderer in GetComponentsInChildren<SpriteRenderer>())
        {
            string spriteName = spriteRenderer.sprite.name;

            // Sprites are matched by name, so a skin sheet must reuse the same sprite names as the
            // original.
            Sprite newSpriteIdle = Array.Find(allSpritesIdle, item => item.name == spriteName);
            Sprite newSpriteWalk = Array.Find(allSpritesWalk, item => item.name == spriteName);

            if (newSpriteIdle)
            {
                spriteRenderer.sprite = newSpriteIdle;
            }

            // If both sheets have a match, walk is applied last and wins.
            if (newSpriteWalk)
            {
                spriteRenderer.sprite = newSpriteWalk;
            }
        }

    }

}
