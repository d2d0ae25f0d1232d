/*
 * Dresses a character by loading numbered outfit sprites and keeping the chosen indices in
 * GameManager, which holds the outfit state. Start replays the stored choice in this order: the
 * bag, then either the top and bottom or a full dress, then the shoes. Each setter ignores index 0
 * and builds a file path with GameConfigs.GetStreamPath. It then hides the matching Slot objects,
 * records the index and assigns the sprite in the ResManager callback, so the renderer changes
 * only when that callback runs. A top and bottom pair and a dress exclude each other: choosing one
 * clears the other's indices.
 */
using System;
using Bones2D;
using UnityEngine;

public class EndRoleDressManager : MonoBehaviour
{
    [HideInInspector]
    public Slot topSlot;
    [HideInInspector]
    public Slot downSlot;
    [HideInInspector]
    public Slot dressSlot;
    [HideInInspector]
    public Slot bagSlot;
    [HideInInspector]
    public Slot clothesSlot;
    [HideInInspector]
    public Slot shoesSlot;

    public SpriteRenderer shoes;
    public SpriteRenderer top;
    public SpriteRenderer down;
    public SpriteRenderer dress;
    public SpriteRenderer bag;

    public Material spriteDefault;

    private Armature role;
    private Animator anim;
    // Use this for initialization
    void Start()
    {
        role = GetComponent<Armature>();
        anim = GetComponent<Animator>();
        SetBag(Singleton<GameManager>.Instance.bagIndex);
        // dressIndex 0 means no dress is chosen, so the separate top and bottom are restored
        // instead; a stored dress wins over any stored top and bottom.
        if (Singleton<GameManager>.Instance.dressIndex == 0)
        {
            SetTop(Singleton<GameManager>.Instance.dressUpIndex);
            SetDown(Singleton<GameManager>.Instance.dressDownIndex);
        }
        else {
            SetDress(Singleton<GameManager>.Instance.dressIndex);
        }

        SetShoes(Singleton<GameManager>.Instance.shoesIndex);
    }
    public void SetTop(int index)
    {
        string path = GameConfigs.GetStreamPath(GameConfigs.Dress_Top, index);
        if (index != 0)
        {
            dressSlot.gameObject.SetActive(false);
            topSlot.gameObject.SetActive(false);
            Singleton<GameManager>.Instance.dressIndex = 0;
            dress.sprite = null;
            dressSlot.gameObject.SetActive(false);

            Singleton<GameManager>.Instance.dressUpIndex = index;
            ResManager.Instance.LoadSpriteFromStreamingAsset(path, (Sprite obj) =>
            {
                clothesSlot.gameObject.SetActive(false);
                top.gameObject.SetActive(true);
                top.sprite = obj;
            });
            // A top never stands alone: with no bottom chosen, bottom 1 is put on. dressUpIndex is
            // already set above, so SetDown(1) sees a nonzero top and does not call back into
            // SetTop. For example, SetTop(4) with no bottom ends with top 4 and bottom 1.
            if (Singleton<GameManager>.Instance.dressDownIndex == 0)
            {
                SetDown(1);
            }
        }

    }
    public void SetDown(int index)
    {
        string path = GameConfigs.GetStreamPath(GameConfigs.Dress_Down, index);
        if (index != 0)
        {
            dressSlot.gameObject.SetActive(false);
            Singleton<GameManager>.Instance.dressIndex = 0;
            dress.sprite = null;
            downSlot.gameObject.SetActive(false);


            Singleton<GameManager>.Instance.dressDownIndex = index;
            ResManager.Instance.LoadSpriteFromStreamingAsset(path, (Sprite obj) =>
            {
                clothesSlot.gameObject.SetActive(false);
                down.gameObject.SetActive(true);
                down.sprite = obj;
            });
            // Mirrors the check in SetTop. dressDownIndex is written before this check, which
            // stops the two methods from calling each other again.
            if (Singleton<GameManager>.Instance.dressUpIndex == 0)
            {
                SetTop(1);
            }
        }
    }
    public void SetBag(int index)
    {
        string path = GameConfigs.GetStreamPath(GameConfigs.Dress_Bag, index);
        if (index != 0)
        {
            bagSlot.gameObject.SetActive(false);
            Singleton<GameManager>.Instance.bagIndex = index;
            ResManager.Instance.LoadSpriteFromStreamingAsset(path, (Sprite obj) =>
            {
                bag.sprite = obj;
            });
        }
    }
    public void SetShoes(int index)
    {
        string path = GameConfigs.GetStreamPath(GameConfigs.Dress_Shoes, index);
        if (index != 0)
        {
            Singleton<GameManager>.Instance.shoesIndex = index;
            ResManager.Instance.LoadSpriteFromStreamingAsset(path, (Sprite obj) =>
            {
                shoesSlot.gameObject.SetActive(false);
                shoes.sprite = obj;
                shoes.gameObject.SetActive(true);
            });
        }
    }
    public void SetDress(int index)
    {
        string path = GameConfigs.GetStreamPath(GameConfigs.Dress, index);
        if (index != 0)
        {
            top.sprite = null;
            top.gameObject.SetActive(false);
            down.sprite = null;
            down.gameObject.SetActive(false);

            dressSlot.gameObject.SetActive(false);
            topSlot.gameObject.SetActive(false);
            downSlot.gameObject.SetActive(false);
            // Clearing both piece indices keeps the stored state in line with Start, which
            // restores either the dress or the pieces, never both.
            Singleton<GameManager>.Instance.dressUpIndex = 0;
            Singleton<GameManager>.Instance.dressDownIndex = 0;
            Singleton<GameManager>.Instance.dressIndex = index;

            ResManager.Instance.LoadSpriteFromStreamingAsset(path, (Sprite obj) =>
            {
                clothesSlot.gameObject.SetActive(false);
                dress.sprite = obj;
            });
        }
    }

    /// <summary>
    /// Raised by EndAnim to each subscriber; nothing happens when there are none.
    /// </summary>
    public event Action EndAnimAction;
    public void EndAnim()
    {
        
        if (EndAnimAction != null)
        {
            EndAnimAction();
        }
    }

}
