// Stand-in for the Bones2D armature runtime: the armature root whose parts' images can be
// swapped. It only hands the texture and material to the part. Own plain code written from the
// game's calls.
using UnityEngine;

namespace Bones2D
{
    public class Armature : MonoBehaviour
    {
        public int sortingOrder;

        // A null material keeps the part's material.
        public void ChangeSpriteFrame(SpriteFrame sf, Texture tex, Material mat = null, bool useMaterialBlock = true)
        {
            sf.texture = tex;
            if (mat != null)
            {
                sf.material = mat;
            }
        }

        public void ChangeSpriteMesh(SpriteMesh sm, Texture tex, Material mat = null, bool useMaterialBlock = true)
        {
            sm.texture = tex;
            if (mat != null)
            {
                sm.material = mat;
            }
        }
    }
}
