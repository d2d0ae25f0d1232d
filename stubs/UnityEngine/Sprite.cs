// Stand-in for the Unity engine (UnityEngine): Sprite, a rectangle of a texture with a pivot and pixels per unit. Not Unity's code; written from the game's calls.
namespace UnityEngine
{
    public class Sprite : Object
    {
        Texture2D m_texture;
        Rect m_rect;
        Vector2 m_pivot;
        float m_ppu;

        public Texture2D texture => m_texture;

        public Rect rect => m_rect;

        // In pixels from the rect's bottom-left corner, as Unity gives it.
        public Vector2 pivot => m_pivot;

        public float pixelsPerUnit => m_ppu;

        public Bounds bounds
        {
            get
            {
                Vector3 size = new Vector3(m_rect.width / m_ppu, m_rect.height / m_ppu, 0);
                Vector3 center = new Vector3((m_rect.width / 2 - m_pivot.x) / m_ppu, (m_rect.height / 2 - m_pivot.y) / m_ppu, 0);
                return new Bounds(center, size);
            }
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f, uint extrude = 0, SpriteMeshType meshType = SpriteMeshType.Tight)
        {
            return new Sprite
            {
                m_texture = texture,
                m_rect = rect,
                m_pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height),
                m_ppu = pixelsPerUnit,
                name = texture == null ? "" : texture.name,
            };
        }
    }
}
