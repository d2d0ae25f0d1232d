/*
 * Rebuilds the player's saved outfit on a Bones2D armature from GameManager indices and keeps
 * those indices consistent as pieces change. Every setter treats index 0 as nothing chosen and
 * does nothing. Otherwise it saves the index and loads the sprite from streaming assets, assigning
 * it in a callback that also hides the placeholder clothes slot. A dress excludes a top and bottom
 * pair, and a lone top or bottom pulls in piece 1 for the other half.
 */
using UnityEngine;
using Bones2D;
using System;

public class Level6EndDress : MonoBehaviour
{
    public Slot topSlot;
    public Slot downSlot;
    public Slot dressSlot;
    public Slot bagSlot;
    public Slot clothesSlot;
    public Slot shoesSlot;
    public SpriteRenderer top;
    public SpriteRenderer down;
    public SpriteRenderer dress;
    public SpriteRenderer bag;
    public Material spriteDefault;
    public Material topMat;
    public Material bottomMat;
    public Material bagMat;
    Armature role;
    public SpriteRenderer shoes;
    public event Action EndAnimAction;
    // Use this for initialization
    void Start()
    {
        role = GetComponent<Armature>();

        // Order matters. SetTop and SetDown run before SetDress and clear dressIndex, and SetDress
        // reads that field only when its call starts, so a saved top or bottom wins over a saved
        // dress. With top 2, bottom 0 and dress 3, the result is top 2, bottom 1 and no dress.
        SetBag(GameManager.Instance.bagIndex);
        SetTop(GameManager.Instance.dressUpIndex);
        SetDown(GameManager.Instance.dressDownIndex);
        SetDress(GameManager.Instance.dressIndex);
        SetShoes(GameManager.Instance.shoesIndex);
    }

    public void SetTop(int index)
    {
        string topPath = GameConfigs.GetStreamPath("Level3/top/top_", index);
        if (index != 0)
        {
            dressSlot.gameObject.SetActive(false);
            GameManager.Instance.dressIndex = 0;
            dressSlot.gameObject.SetActive(false);
            GameManager.Instance.dressUpIndex = index;
            ResManager.Instance.LoadSpriteFromStreamingAsset(topPath, (obj) =>
            {
                clothesSlot.gameObject.SetActive(false);
                top.sprite = obj;
            });
            // dressUpIndex is already saved above, so the SetDown(1) call sees a nonzero top and
            // does not call back into SetTop.
            if (GameManager.Instance.dressDownIndex == 0)
            {
                SetDown(1);
            }
        }
    }

    public void SetDown(int index)
    {
        string downPath = GameConfigs.GetStreamPath("Level3/down/down_", index);
        if (index != 0)
        {
            dressSlot.gameObject.SetActive(false);
            GameManager.Instance.dressIndex = 0;
            dress.sprite = null;
            GameManager.Instance.dressDownIndex = index;
            ResManager.Instance.LoadSpriteFromStreamingAsset(downPath, (obj) =>
            {
                clothesSlot.gameObject.SetActive(false);
                down.sprite = obj;
            });
            // The same guard works in reverse: dressDownIndex is saved before this check, so
            // SetTop(1) stops after one step.
            if (GameManager.Instance.dressUpIndex == 0)
            {
                SetTop(1);
            }
        }
    }

    public void SetBag(int index)
    {
        string path = GameConfigs.GetStreamPath("Level3/bag/bag_", index);
        if (index != 0)
        {
            GameManager.Instance.bagIndex = index;
            ResManager.Instance.LoadSpriteFromStreamingAsset(path, (obj) =>
            {
                bag.sprite = obj;
            });
        }
    }

    public void SetShoes(int index)
    {
        string path = GameConfigs.GetStreamPath("Level3/shoes/shoes_", index);
        if (index != 0)
        {
            GameManager.Instance.shoesIndex = index;
            ResManager.Instance.LoadSpriteFromStreamingAsset(path, (obj) =>
            {
                shoesSlot.gameObject.SetActive(false);
                shoes.sprite = obj;
            });
        }
    }

    public void SetDress(int index)
    {
        string path = GameConfigs.GetStreamPath("Level3/dress/dress_", index);
        if (index != 0)
        {
            // Clears the separate top and bottom art, their slots and their saved indices, so only
            // the dress shows.
            top.sprite = null;
            down.sprite = null;
            dressSlot.gameObject.SetActive(true);
            topSlot.gameObject.SetActive(false);
            downSlot.gameObject.SetActive(false);
            GameManager.Instance.dressUpIndex = 0;
            GameManager.Instance.dressDownIndex = 0;
            GameManager.Instance.dressIndex = index;
            ResManager.Instance.LoadSpriteFromStreamingAsset(path, (obj) =>
            {
                clothesSlot.gameObject.SetActive(false);
                dress.sprite = obj;
            });
        }
    }

    /// <summary>
    /// Raises EndAnimAction for its subscribers. With none attached, the call does nothing.
    /// </summary>
    public void EndAnim()
    {
        if (EndAnimAction != null)
        {
            EndAnimAction();
        }
    }
}
