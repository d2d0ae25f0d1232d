/*
 * Looks up a sprite by exact name with a linear scan. Null entries are skipped, the first match
 * wins, and no match returns null.
 */
using UnityEngine;

public class SpriteHolderScript : MonoBehaviour
{

    public Sprite[] Sprites;

    public Sprite GetSprite(string spriteName)
    {
        for (int i = 0; i < Sprites.Length; i++)
        {
            Sprite s = Sprites[i];
            if (s == null)
                continue;

            if (s.name == spriteName)
            {
                return s;
            }
        }

        return null;
    }
}
