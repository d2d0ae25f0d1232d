/*
 * Mixing window. Start picks three distinct potions at random, shows them in the selectImage slots
 * and points a finger hint from the first of them to the pot. DragPotion grays a slot when its
 * potion is poured. Each SetColor call from a pour stirs the spoon and moves the water through
 * three colours; the third closes the window and calls NecklaceUI.FinishTool5.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Spine.Unity;

public class PotionManager : PopWindow
{
    /// <summary>
    /// Counts pours that changed the colour; the third pour increments it only when its colour
    /// tween ends.
    /// </summary>
    public int potionCount = 0;
    private FingerTool fingerTool;


    public List<Sprite> potionSprite;
    public List<Image> selectImage;

    /// <summary>
    /// Indices into potionSprite; slot i of selectImage shows potionSprite[potionIndex[i]].
    /// </summary>
    List<int> potionIndex = new List<int>();

    public Transform potionGroup;
    public Transform pot;
    public Transform spoon;

    public Image water_front;
    public Image water_back;

    public Button close;

    public static PotionManager _instance;


    public override void Start()
    {
        base.Start();
        RandomIndex();
        _instance = this;
        potionCount = 0;
        close.onClick.AddListener(() =>
        {
            Close();
            if (fingerTool)
            {
                fingerTool.gameObject.SetActive(false);
            }
        });
        // Lead runs synchronously up to its first yield inside RandomIndex and sets a 0.8 scale
        // first; the scale lines here then override it, leaving 0.9 once Start returns.
        transform.localScale = new Vector3(1.2f, 1.2f, 1);

        water_front.color = new Color(0.93333334f, 0.24313726f, 0.32941177f);
        water_back.color = new Color(0.93333334f, 0.24313726f, 0.32941177f);

        transform.localScale = new Vector3(0.9f, 0.9f, 1);

    }

    void RandomIndex()
    {
        // Repeats are rejected, so potionSprite must hold at least three sprites or the loop
        // cannot end; with five sprites it might yield 4, 0, 2.
        while (potionIndex.Count < 3)
        {
            int r = Random.Range(0, potionSprite.Count);
            if (!potionIndex.Contains(r))
            {
                potionIndex.Add(r);
            }
        }

        SetImage();
    }


    void SetImage()
    {
        for (int i = 0; i < potionIndex.Count; i++)
        {
            int index = potionIndex[i];
            selectImage[i].sprite = potionSprite[index];
            selectImage[i].SetNativeSize();
        }

        StartCoroutine(Lead());
    }

    IEnumerator Lead()
    {
        transform.localScale = new Vector3(0.8f, 0.8f, 0);
        yield return new WaitForSeconds(0.8f);
        int firstIndex = potionIndex[0];
        CreateFinger();
        // The potionSprite index is reused as a child index of potionGroup, so the children must
        // be ordered like potionSprite; the hint runs from that bottle to below the pot.
        fingerTool.ShowTips(potionGroup.GetChild(firstIndex).position + new Vector3(0.2f, -0.2f, 0), pot.position + new Vector3(0.2f, -1.5f, 0), 2.5f, 100);
    }

    /// <summary>
    /// Looks the bottle's index up among the chosen three; a hit grays that slot and hides the
    /// hint, and any unchosen bottle returns false.
    /// </summary>
    public bool DragPotion(int index)
    {
        for (int i = 0; i < potionIndex.Count; i++)
        {
            if (index == potionIndex[i])
            {
                if (fingerTool)
                {
                    fingerTool.gameObject.SetActive(false);
                }
                selectImage[i].color = Color.gray;
                return true;
            }
        }
        return false;
    }

    public void SetColor()
    {
        AudioManager.Instance.PlaySoundEffect("Sound/Common/spoon");
        // Killing and resetting first restarts the stir on every pour; 5 yoyo loops of 0.5 s last
        // 2.5 s.
        spoon.DOKill();
        spoon.transform.localPosition = new Vector3(-58f, -173.8f, 1f);
        spoon.DOLocalMoveX(-37, 0.5f).SetLoops(5, LoopType.Yoyo);

        // The stage depends only on how many pours came before, not on which potion was poured.
        if (potionCount == 0)
        {
            potionCount++;
            water_front.DOColor(new Color(0.3882353f, 0.29803923f, 0.8784314f), 2f);
            water_back.DOColor(new Color(0.3882353f, 0.29803923f, 0.8784314f), 2f);
        }
        else if (potionCount == 1)
        {
            potionCount++;
            water_front.DOColor(new Color(0.23137255f, 0.5921569f, 0.37254903f), 2f);
            water_back.DOColor(new Color(0.23137255f, 0.5921569f, 0.37254903f), 2f);
        }
        else
        {
            water_front.DOColor(new Color(0.4f, 0.13725491f, 0.5137255f), 2f);
            water_back.DOColor(new Color(0.4f, 0.13725491f, 0.5137255f), 2f).OnComplete(() =>
            {
                potionCount++;
                // After three pours the count is 3 here and the window closes; FinishTool5 is
                // called in either case.
                if (potionCount == 3)
                {
                    showToolParticles();
                    Close();
                }

                NecklaceUI.Instance.FinishTool5();

            });
        }
    }

    private void CreateFinger()
    {
        // Reuses the existing finger hint instead of creating another one.
        if (fingerTool == null)
        {
            fingerTool = FingerTool.Create();
        }
        else
        {
            fingerTool.gameObject.SetActive(true);
        }


    }
}
