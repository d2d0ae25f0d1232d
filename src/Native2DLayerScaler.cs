using UnityEngine;

/// <summary>
/// Sits on the root of the 2D sprite layer. The layer is laid out for the design resolution at
/// designScale; a screen narrower than the design shrinks it so its width still fits, a wider one
/// keeps the design scale. Re-applied every frame while enabled, so it must be turned off before
/// anything else scales the layer.
/// </summary>
public class Native2DLayerScaler : MonoBehaviour
{
    public Vector2 designResolution = new Vector2(1080, 1920);
    public float designScale = 0.976f;

    void Update()
    {
        float fit = Mathf.Min(1f, ((float)Screen.width / Screen.height) / (designResolution.x / designResolution.y));
        transform.localScale = new Vector3(designScale * fit, designScale * fit, 1f);
    }
}
