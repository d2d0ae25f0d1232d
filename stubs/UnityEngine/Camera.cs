// Stand-in for the Unity engine (UnityEngine): Camera, an orthographic camera converting world and screen points. Not Unity's code; written from the game's calls.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                // Any active, enabled Camera counts, the first in scene order; Unity's Camera.main
                // looks only at cameras tagged MainCamera.
                foreach (GameObject go in EngineHost.SceneObjects())
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.isActiveAndEnabled)
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        float UnitsPerPixel
        {
            get { return orthographicSize * 2f / Screen.height; }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            return new Vector3(d.x / UnitsPerPixel + Screen.width / 2f, d.y / UnitsPerPixel + Screen.height / 2f, d.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3((position.x - Screen.width / 2f) * UnitsPerPixel + c.x, (position.y - Screen.height / 2f) * UnitsPerPixel + c.y, position.z + c.z);
        }
    }
}
