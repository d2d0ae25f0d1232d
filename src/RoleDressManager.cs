/*
 * Dresses a Bones2D armature from saved outfit choices. On Start it reads the bag, top, bottom,
 * dress and shoe indices from GameManager and applies each one, and each setter can also be called
 * later to change a single piece. Every setter treats index 0 as "nothing chosen" and does nothing
 * for it. Otherwise it writes its index back to GameManager and swaps the picture only when the
 * asynchronous load calls back. Tops and bottoms exclude a dress and the dress excludes them, and
 * the setters change each other's GameManager indices, so call order matters.
 */
using UnityEngine;
using Bones2D;
using System;

public class RoleDressManager : MonoBehaviour
{
    public Slot topSlot, downSlot, dressSlot, bagSlot, clothesSlot, shoesSlot;
    public SpriteFrame top, down, dress, bag;

    public Material spriteDefault,girlMat;

    public Texture tex;
    Armature role;
    Animator anim;

    public event Action EndAnimAction;

    /// <summary>
    /// Each index is read at call time, so earlier calls can change later ones. A non-zero top or
    /// bottom sets dressIndex to 0 before SetDress reads it, so SetDress then does nothing.
    /// </summary>
    void Start()
    {
        role = GetComponent<Armature>();
        anim = GetComponent<Animator>();

        SetBag(GameManager.Instance.bagIndex);
        SetTop(GameManager.Instance.dressUpIndex);
        SetDown(GameManager.Instance.dressDownIndex);
        SetDress(GameManager.Instance.dressIndex);
        SetShoes(GameManager.Instance.shoesIndex);
    }

    public void SetTop(int index) {
        string path = GameConfigs.GetStreamPath("Level3/top/top_", index);
        // Slot visibility and the GameManager indices change at once. The texture swap, the hiding
        // of clothesSlot and the fixed local offset wait for the load callback.
        if (index != 0) {
            dressSlot.gameObject.SetActive(false);
            GameManager.Instance.dressIndex = 0;
            topSlot.gameObject.SetActive(true);
            GameManager.Instance.dressUpIndex = index;
            ResManager.Instance.LoadTexture2DFromStreamingAsset(path, obj => {
                clothesSlot.gameObject.SetActive(false);
                topSlot.displayIndex = 0;
                role.ChangeSpriteFrame(top, obj, spriteDefault, true);
                top.transform.localPosition = new Vector3(0.337f,0.148f,0);
            }, false, true);
            // A top always gets a bottom: with no bottom saved, bottom 1 is applied. This does not
            // loop back, because dressUpIndex is already non-zero when SetDown checks it.
            if (GameManager.Instance.dressDownIndex == 0)
                SetDown(1);
        }
    }

    public void SetDown(int index) {
        string path = GameConfigs.GetStreamPath("Level3/down/down_", index);
        if (index != 0) {
            dressSlot.gameObject.SetActive(false);
            GameManager.Instance.dressIndex = 0;
            downSlot.gameObject.SetActive(true);
            GameManager.Instance.dressDownIndex = index;
            ResManager.Instance.LoadTexture2DFromStreamingAsset(path, obj => {
                clothesSlot.gameObject.SetActive(false);
                downSlot.displayIndex = 0;
                role.ChangeSpriteFrame(down, obj, spriteDefault, true);
                down.transform.localPosition = new Vector3(-1.75f, 0.73f, 0);
            }, false, true);
            if (GameManager.Instance.dressUpIndex == 0)
                SetTop(1);
        }
    }

    public void SetBag(int index) {
        string path = GameConfigs.GetStreamPath("Level3/bag/bag_", index);
        if (index != 0) {
            GameManager.Instance.bagIndex = index;
            ResManager.Instance.LoadTexture2DFromStreamingAsset(path, obj => {
                bagSlot.displayIndex = 0;
                role.ChangeSpriteFrame(bag, obj, spriteDefault, true);
                bag.transform.localPosition = new Vector3(0.8f, -0.135f, 0);
            }, false, true);
        }
    }

    public SpriteRenderer shoes;

    public void SetShoes(int index) {
        string path = GameConfigs.GetStreamPath("Level3/shoes/shoes_", index);
        if (index != 0) {
            GameManager.Instance.shoesIndex = index;
            // Shoes are drawn by a separate SpriteRenderer with a centred pivot, so the armature's
            // shoesSlot is hidden instead of re-skinned.
            ResManager.Instance.LoadSpriteFromStreamingAsset(path, obj => {
                shoesSlot.gameObject.SetActive(false);
                shoes.sprite = obj;
            },new Vector2(0.5f,0.5f));
        }
    }

    /// <summary>
    /// Choosing a dress hides both the top and bottom slots and zeroes their indices, the reverse
    /// of what SetTop and SetDown do.
    /// </summary>
    public void SetDress(int index) {
        string path = GameConfigs.GetStreamPath("Level3/dress/dress_", index);
        if (index != 0) {
            dressSlot.gameObject.SetActive(true);
            topSlot.gameObject.SetActive(false);
            downSlot.gameObject.SetActive(false);
            GameManager.Instance.dressUpIndex = 0;
            GameManager.Instance.dressDownIndex = 0;
            GameManager.Instance.dressIndex = index;

            ResManager.Instance.LoadTexture2DFromStreamingAsset(path, obj => {
                clothesSlot.gameObject.SetActive(false);
                dressSlot.displayIndex = 0;
                role.ChangeSpriteFrame(dress, obj, spriteDefault, true);
                dress.transform.localPosition = new Vector3(0.3f, 0.5f, 0);
            }, false, true);
        }
    }

    public void EndAnim() {
        if (EndAnimAction != null) {
            EndAnimAction();
        }
    }
}
