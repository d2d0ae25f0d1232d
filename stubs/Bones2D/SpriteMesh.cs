// Stand-in for the Bones2D armature runtime: a mesh part of an armature; it keeps the texture
// and material it was given. Own plain code written from the game's calls.
using UnityEngine;

namespace Bones2D
{
    public class SpriteMesh : MonoBehaviour
    {
        public Texture texture;
        public Material material;
    }
}
