/*
 * The image is enabled only once a sprite is assigned, so it stays hidden until then.
 */
using UnityEngine;
using UnityEngine.UI;

public class StickerItem : BaseTool
{
    public Image stickerImage;

    public void SetStickerImage(Sprite sp)
    {
        stickerImage.sprite = sp;
        stickerImage.enabled = true;
    }
}
