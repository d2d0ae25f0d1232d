/*
 * Runs the necklace level. An opening animation pops the tool plate, and each tool's completion
 * marks a slot in done and spins the task board. The potion tool's drag is re-enabled once four
 * tools count as finished. Choosing a necklace, big diamond or small diamond opens a sub-panel by
 * type and loads sprites by index, and the ok button finishes whichever tool the type names. The
 * potion leads to the charm, whose sequence zooms the game layer and then, after a timed dialog,
 * resets it; LevelFinish plays the ending and loads the map through the loading scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using Spine.Unity;
using Spine.Unity.Example;
using Spine;

/// <summary>
/// Selects which sprite and sub-panel SetType, SetNecklaceTexture and FinishTool act on.
/// </summary>
public enum NecklaceType
{
    necklace,
    bigDiamond,
    smallDiamond
}
public class NecklaceUI : UIController
{
    public SpriteRenderer necklace;
    public SpriteRenderer smallDiamond;
    public SpriteRenderer bigDiamond;


    public Transform necklaceTrans;
    public Native2DLayerScaler gameLayer;
    public GameObject level6_dialog;
    public Transform UIEffect;

    private NecklaceType type;
    /// <summary>
    /// 项链
    /// </summary>
    private BaseTool tool1;
    /// <summary>
    /// 放大镜
    /// </summary>
    private BaseTool tool2;
    /// <summary>
    /// 小钻石
    /// </summary>
    private BaseTool tool3;
    /// <summary>
    /// 大钻石
    /// </summary>
    private BaseTool tool4;
    /// <summary>
    /// 药水
    /// </summary>
    private BaseTool tool5;
    /// <summary>
    /// 护身符
    /// </summary>
    public BaseTool tool6;

    /// <summary>
    /// Last necklace variant loaded; it starts at 1 and is updated by the necklace type alone.
    /// </summary>
    int m_necklaceIndex = 1;
    public int necklaceIndex
    {
        get
        {
            return m_necklaceIndex;
        }
    }
    public Canvas canvas1;

    GameObject necklaceObj;

    public SkeletonAnimation OpenAnim;
    public SkeletonAnimation endAnim;
    public Button ok;
    public static NecklaceUI Instance;


    protected override void Start()
    {
        base.Start();


        // Ok closes the sub-panel, restores the main plate and finishes the tool chosen by the
        // current type.
        ok.onClick.AddListener(() =>
        {
            HideTool();
            FinishTool();
        });


        // Instance is assigned in Start, so NecklaceUI.Instance is null for other scripts until
        // this has run.
        Instance = this;

        SetButtonState(false);
        SetDialogState(false);

        StartOpenAnim();
    }

    public void StartOpenAnim()
    {
        SetDialogState(true);

        StartCoroutine(PlayOpenSound());

        // The rest of the setup waits for the opening clip; when it ends, the tool plate pops, the
        // tools get wired, the buttons appear and the opening object slides off.
        OpenAnim.AnimationState.SetAnimation(0, "lv1_o", false).Complete += delegate
        {
            // ShowButton is attached before popTools is called, so it is already in place when the
            // plate pops.
            toolsPlate.OnPopTools += ShowButton;
            toolsPlate.popTools();
            initTools();
            SetDialogState(false);
            OpenAnim.transform.DOLocalMoveX(12, 1f);
            SetButtonState(true);
            // Destroyed once the 1 second slide has played.
            Destroy(OpenAnim.gameObject, 1f);
        };
    }

    public void EndingAnim()
    {
        AudioManager.Instance.PlaySoundEffect("Sound/Common/pass through", 1, 13f);
        text.text = "Dear Princess, you must keep this necklace with you wherever you go, in case your vampire look shows up. Take care, my dear princess.";
        SetButtonState(false);
        endAnim.gameObject.SetActive(true);

        // The ending slides in over 1 s. Only then does the dialog open and the clip play, and the
        // clip's end loads the Loading scene with Map set as its destination.
        endAnim.transform.DOLocalMoveX(0.67f, 1f).OnComplete(
            delegate ()
            {
                StartCoroutine(PlayEndSound());
                SetDialogState(true);

                endAnim.AnimationState.SetAnimation(0, "animation", false).Complete += delegate
                {
                    LoadingManager.SCENE_NAME = "Map";
                    GameManager.Instance.HomeTOMap = false;
                    UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Loading");
                    GameManager.Instance.light = true;
                };
            }
            );
    }

    IEnumerator PlayOpenSound()
    {
        yield return new WaitForSeconds(0.2f);
        AudioManager.Instance.PlaySoundEffect("Sound/AnimSound/Opening1/opening animation1");
    }

    IEnumerator PlayEndSound()
    {
        yield return new WaitForSeconds(0.2f);
        AudioManager.Instance.PlaySoundEffect("Sound/AnimSound/Ending1/witch-2");
        // The dialog opened when the ending clip starts closes about 10.2 s later.
        yield return new WaitForSeconds(10f);
        SetDialogState(false);
    }

    protected override void InitToolName()
    {
        base.InitToolName();
        toolNames.Add("necklaceicon");
        toolNames.Add("diamondicon_1");
        toolNames.Add("diamondicon_2");
        toolNames.Add("diamondicon_3");
        toolNames.Add("buttleicon_2");
    }

    /// <summary>
    /// Each finished callback marks its own slot in done, from tool1 at 0 to tool6 at 4, and spins
    /// the board; tool2's callback is the one without particles. tool5 gets no callback here and
    /// starts with its drag disabled.
    /// </summary>
    void initTools()
    {
        // Captured once, so every particle burst is centred on where UIEffect stood at setup time.
        Vector3 offsetCenter = UIEffect.transform.position;


        tool1 = getTool("tool1");
        tool1.OnFinished += (BaseTool tool) =>
        {
            BoardEffect();
            showToolParticles(offsetCenter);
            done[0] = true;
        };

        tool2 = getTool("tool2");
        tool2.OnFinished += (BaseTool tool) =>
        {
            BoardEffect();
            done[1] = true;
        };

        tool3 = getTool("tool3");
        tool3.OnFinished += (BaseTool tool) =>
        {
            BoardEffect();
            showToolParticles(offsetCenter);
            done[2] = true;
        };

        tool4 = getTool("tool4");
        tool4.OnFinished += (BaseTool tool) =>
        {
            BoardEffect();
            showToolParticles(offsetCenter);
            done[3] = true;
        };

        tool5 = getTool("tool5");
        tool5.gameObject.GetComponent<UGUIDrag>().enabled = false;

        // tool6 is a serialized field rather than a getTool lookup, and FinishTool5 is what
        // activates it.
        tool6.OnFinished += (BaseTool tool) =>
        {
            BoardEffect();
            showToolParticles(offsetCenter);
            done[4] = true;
        };
    }

    /// <summary>
    /// Staggered scale-in: each tool grows over 0.5 s with delays of 0, 0.3, 0.5, 0.8 and 1.1 s, so
    /// the last is full size at 1.6 s; tool6 is not part of it.
    /// </summary>
    void ShowButton()
    {
        tool1.gameObject.transform.DOScale(1, 0.5f);
        tool2.gameObject.transform.DOScale(1, 0.5f).SetDelay(0.3f);
        tool3.gameObject.transform.DOScale(1, 0.5f).SetDelay(0.5f);
        tool4.gameObject.transform.DOScale(1, 0.5f).SetDelay(0.8f);
        tool5.gameObject.transform.DOScale(1, 0.5f).SetDelay(1.1f);
    }

    void BoardEffect()
    {
        // LocalAxisAdd turns a further 360 degrees from the current angle, so each call adds one
        // full spin.
        taskBoard.transform.DOLocalRotate(new Vector3(0, 0, 360), 1, RotateMode.LocalAxisAdd);
        ShowTaskBoardParticle(taskBoard.transform.position);
    }

    /// <summary>
    /// Each finishing method in this class calls this; once GetFinishTooCount reaches 4, the
    /// potion's drag is switched back on.
    /// </summary>
    public void CheckFinish(string name)
    {
        onToolDone(name);

        if (GetFinishTooCount >= 4)
        {
            tool5.gameObject.GetComponent<UGUIDrag>().enabled = true;
        }
    }

    protected override void LevelFinish()
    {
        GameManager.Instance.SetMaxLevel(1);
        LoadingManager.SCENE_NAME = "Map";
        EndingAnim();
    }

    #region 第二层按钮事件
    /// <summary>
    /// 项链
    /// </summary>
    public void FinishTool()
    {
        // type comes from SetType: necklace finishes tool1, bigDiamond finishes tool4 and
        // smallDiamond finishes tool3.
        switch (type)
        {
            case NecklaceType.necklace:
                tool1.finishTool();
                CheckFinish("tool1");
                break;
            case NecklaceType.bigDiamond:
                tool4.finishTool();
                CheckFinish("tool4");
                break;
            case NecklaceType.smallDiamond:
                tool3.finishTool();
                CheckFinish("tool3");
                break;
        }
    }
    #endregion


    public void SetType(NecklaceType type)
    {
        // Ok stays hidden until a variant is picked; the load below passes Click false, so it is
        // not revealed here.
        ok.transform.localScale = Vector3.zero;
        this.type = type;

        switch (type)
        {
            case NecklaceType.necklace:
                ShowSecondTool("Necklace");
                break;
            case NecklaceType.bigDiamond:
                ShowSecondTool("BigDiamond");
                break;
            case NecklaceType.smallDiamond:
                ShowSecondTool("SmallDiamond");
                break;

        }

        // Loads variant 1 of the new type as its starting look.
        SetNecklaceTexture(1, false);
    }


    protected void ShowSecondToolParticle()
    {
        AudioManager.Instance.PlaySoundEffect("Sound/UI/shiny", 1);
        GameObject effect = GameObject.Instantiate(Resources.Load<GameObject>("Particle/toolshine"));
        effect.transform.SetParent(necklaceTrans, false);
        effect.transform.position = necklaceTrans.position;
        effect.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
    }




    /// <summary>
    /// Click true, as from a variant button, also reveals ok and plays the shine. The sprite is
    /// assigned in the loader's callback; for bigDiamond with index 3 the path is
    /// Level1/bigDiamond/gem_3.png.
    /// </summary>
    public void SetNecklaceTexture(int index, bool Click = true)
    {
        if (Click)
        {

            ok.gameObject.SetActive(true);
            ok.transform.DOScale(1, 1);
            ShowSecondToolParticle();
        }

        string path = string.Empty;
        switch (type)
        {
            case NecklaceType.necklace:
                m_necklaceIndex = index;
                path = "Level1/necklace/necklace_" + index + ".png";
                ResManager.Instance.LoadSpriteFromStreamingAsset(path, (Sprite sp) =>
                {
                    necklace.sprite = sp;

                });
                break;
            case NecklaceType.bigDiamond:

                path = "Level1/bigDiamond/gem_" + index + ".png";
                ResManager.Instance.LoadSpriteFromStreamingAsset(path, (Sprite sp) =>
                {
                    bigDiamond.sprite = sp;
                });
                break;
            case NecklaceType.smallDiamond:
                path = "Level1/smallDiamond/smallgem_" + index + ".png";
                ResManager.Instance.LoadSpriteFromStreamingAsset(path, (Sprite sp) =>
                {
                    smallDiamond.sprite = sp;
                });
                break;
        }

    }

    /// <summary>
    /// Called by PotionManager when the mixing ends: finishes tool5, then swaps it for tool6 on the
    /// plate.
    /// </summary>
    public void FinishTool5()
    {
        tool5.finishTool();
        CheckFinish("tool5");
        tool5.gameObject.SetActive(false);
        tool6.gameObject.SetActive(true);
    }

    #region 第三个按钮点击事件
    public void FinishTool2()
    {
        tool2.finishTool();
        CheckFinish("tool2");
    }
    #endregion

    #region 第6个工具
    IEnumerator finishTool6()
    {
        // Keeps level6_dialog, opened by HideTool6, on screen for 11 s before it is hidden and
        // tool6 counts as done.
        yield return new WaitForSeconds(11);
        level6_dialog.SetActive(false);
        tool6.finishTool();
        CheckFinish("tool6");
        // Gives the layer a fixed scale and position after the 2x zoom of GameLayerScale;
        // gameLayer itself is left disabled.
        gameLayer.gameObject.transform.localScale = new Vector3(0.976f, 0.976f, 1f);
        gameLayer.gameObject.transform.position = new Vector3(0, 0, 100);
    }

    /// <summary>
    /// 当选中护身符，主角变小，同时摄像头变大
    /// </summary>
    public void GameLayerScale()
    {
        gameLayer.enabled = false;

        // Both tweens last 1 s, so the move and the zoom end together.
        gameLayer.gameObject.transform.DOLocalMove(new Vector3(-0.96f, -3.9f, 100), 1);
        gameLayer.gameObject.transform.DOScale(new Vector3(2, 2, 2), 1);
    }

    /// <summary>
    /// 当主角变小时，从护身符飞出一个动画
    /// </summary>
    public void HideTool6()
    {
        toolsPlate.hideTools();
        SetButtonState(false);
        level6_dialog.SetActive(true);
        // necklaceObj is set only through SetNecklaceObj; if it is unset or already destroyed, the
        // shine is skipped.
        if (necklaceObj)
        {
            GameObject obj = GameObject.Instantiate(Resources.Load<GameObject>("Particle/DiamondShine"));
            obj.transform.SetParent(necklaceObj.transform, false);
            obj.transform.localPosition = new Vector3(0f, 0.35f, 0f);
            obj.transform.localScale = new Vector3(2, 2, 2);
        }

        // The light, sound and delayed finishTool6 all start in the same frame as the dialog.
        NecklaceLayer._instance.ShowLight();

        AudioManager.Instance.PlaySoundEffect("Sound/Common/magic light");
        StartCoroutine(finishTool6());
    }

    #endregion

    public void ShowSecondTool(string name)
    {
        // Shows the named sub-panel and hides the main plate; HideTool reverses both.
        secondTool.ShowSecondTool(name);
        secondTool.popTools();

        toolsPlate.hideTools();

    }


    public void HideTool()
    {
        secondTool.hideTools(0, false);
        toolsPlate.popTools();
    }

    public void SetNecklaceObj(GameObject obj)
    {
        necklaceObj = obj;
    }


    public void DestroyNecklaceObj()
    {
        // Unity's truth test skips the call when no object was stored or it was already destroyed.
        if (necklaceObj)
        {
            Destroy(necklaceObj);
        }
    }
}
