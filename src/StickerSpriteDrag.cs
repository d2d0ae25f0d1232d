/*
 * Assigns a sticker sprite and enables its renderer so the sticker becomes visible.
 */
using UnityEngine;
using DG.Tweening;

public class StickerSpriteDrag : MonoBehaviour
{
    public SpriteRenderer stickerImage;

    public void SetStickerImage(Sprite sp)
    {
        stickerImage.sprite = sp;
        stickerImage.enabled = true;
    }
}
