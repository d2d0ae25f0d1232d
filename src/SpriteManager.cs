/*
 * Loads the "Prefab/SpriteMananger" prefab from Resources on first use, caches its
 * SpriteHolderScript, and forwards each name lookup to it. The prefab asset is read, not
 * instantiated.
 */
using UnityEngine;

public class SpriteManager
{
    private static GameObject spriteGameObject;
    private static SpriteHolderScript spriteHolder;

    public static Sprite GetSprite(string spriteName)
    {
        if (spriteGameObject == null)
        {
            spriteGameObject = Resources.Load<GameObject>("Prefab/SpriteMananger");
        }

        if (spriteHolder == null)
        {
            spriteHolder = spriteGameObject.GetComponent<SpriteHolderScript>();
        }

        return spriteHolder.GetSprite(spriteName);
    }

}
