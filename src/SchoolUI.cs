/*
 * Runs the level 4 school scene: an opening dialogue between the boy and the girl, then five tools
 * whose completion handlers spin the task board and mark their slot in done. Popups and tools call
 * back in through the static Instance: FinishTool1 from the schedule window, FinishTool2 from the
 * paint window, FinishTool3 from the gift OK button, and FinishTool5 from the selfie window.
 * FinishTool2 also stores the color, figure index and sticker object that the Color, Figure and
 * Sticker properties later expose to the selfie window. LevelFinish records progress and loads the
 * map through the Loading scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Spine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using Bones2D;

public class SchoolUI : UIController
{
    public GameObject paintParticle;
    public Button secondToolOk;

    public LockIcon levelLock;

    public Transform UIEffect;

    

    private BaseTool tool1;
    private BaseTool tool2;
    private BaseTool tool3;
    private BaseTool tool4;
    private BaseTool tool5;



    public GameObject giftParent;

    public GameObject bookObj;

    public Image classScedule;

    public SpriteFrame gift;
    public Armature girl;
    public Material mat;

    public Transform stickerGroup;


    public SkeletonAnimation boyAnim;
    public Animator anim;
    public SpriteRenderer door;
    public Image lockDoor;

    public Image figure;

    /// <summary>
    /// Until FinishTool2 runs, these hold the defaults set in Start: the default color, figure 0
    /// (no figure) and a null sticker.
    /// </summary>
    private Color paintColor;

    private int figureIndex;

    private GameObject sticker;
    public static SchoolUI Instance;


    public Color Color
    {
        get
        {
            return paintColor;
        }
    }

    public int Figure
    {
        get
        {
            return figureIndex;
        }
    }

    public GameObject Sticker
    {
        get
        {
            return sticker;
        }
    }
    protected override void Start()
    {
        base.Start();
        Instance = this;
        UIButton.ShowUIButton();
        initTools();
        figureIndex = 0;
        paintColor = new Color(8f / 255, 205f / 255, 116f / 255);
        SetButtonState(false);
        // Buttons stay disabled until the opening dialogue's last boy clip completes and calls
        // SetButtonState(true).
        StartCoroutine(GilrLayer());
        SetDialogState(false);
        secondToolOk.onClick.AddListener(()=> {
            FinishTool3();
        });
    }

    public override void StartAnim()
    {
        base.StartAnim();
        StartCoroutine(StartOpenAnim());
    }

    IEnumerator GilrLayer()
    {
        yield return new WaitForSeconds(0.2f);
        girl.sortingOrder = 7;
    }

    IEnumerator StartOpenAnim()
    {
        yield return new WaitForSeconds(1.0f);
        
        SetDialogState(true);
        StartCoroutine(PlayOpenSound());
        // The girl's first clip starts only when the boy's first clip completes; the timed voice
        // and text lines run in parallel in PlayOpenSound.
        boyAnim.AnimationState.SetAnimation(0, "lv4_boy_o_1", false).Complete += delegate (TrackEntry trackEntry) {
            anim.Play("lv4_girl_o_1");
            
        };

        
    }

    IEnumerator PlayOpenSound()
    {

        
        yield return new WaitForSeconds(0.4f);
        AudioManager.Instance.PlaySoundEffect("Sound/AnimSound/Opening4/Mike1");
        yield return new WaitForSeconds(3);
        // Rebecca's lines set x scale -1 on the bubble and the text together, and Mike's lines set
        // it back to 1.
        dialogBg.gameObject.transform.localScale = new Vector3(-1, 1, 1);
        text.transform.localScale = new Vector3(-1, 1, 1);
        text.text = "Yes. I'm Rebecca.";
        AudioManager.Instance.PlaySoundEffect("Sound/AnimSound/Opening4/rebecca1");
        yield return new WaitForSeconds(2);
        boyAnim.AnimationState.SetAnimation(0, "lv4_boy_o_2", false);

        dialogBg.gameObject.transform.localScale = new Vector3(1, 1, 1);
        text.transform.localScale = new Vector3(1, 1, 1);
        text.text = "I'm Mike..";
       
        yield return new WaitForSeconds(0.4f);
        AudioManager.Instance.PlaySoundEffect("Sound/AnimSound/Opening4/Mike2");
        yield return new WaitForSeconds(2);
        anim.Play("lv4_girl_o_2");

        dialogBg.gameObject.transform.localScale = new Vector3(-1, 1, 1);
        text.transform.localScale = new Vector3(-1, 1, 1);
        text.text = "This school is totally fresh to me.";

        yield return new WaitForSeconds(0.4f);
        AudioManager.Instance.PlaySoundEffect("Sound/AnimSound/Opening4/rebecca2");
        yield return new WaitForSeconds(2.2f);
        // The subscription is added before popTools, so ShowButton runs when the tool plate
        // finishes popping out; the final text below is shown while this clip is still playing.
        boyAnim.AnimationState.SetAnimation(0, "lv4_boy_o_3", false).Complete += delegate (TrackEntry trackEntry) {
            toolsPlate.OnPopTools += ShowButton;
            toolsPlate.popTools();

            SetDialogState(false);
            boyAnim.AnimationState.SetAnimation(0, "lv4_boy_o_standby", true);
            SetButtonState(true);
        };

        dialogBg.gameObject.transform.localScale = new Vector3(1,1,1);
        text.transform.localScale = new Vector3(1, 1, 1);
        text.text = "Oh, really? I thought every school was the same without much difference. Never mind. I will show you around later.";

        yield return new WaitForSeconds(0.4f);
        AudioManager.Instance.PlaySoundEffect("Sound/AnimSound/Opening4/Mike3");
        
    }

    protected override void InitToolName()
    {
        base.InitToolName();
        toolNames.Add("class_schedule_icon");
        toolNames.Add("decoration_icon");
        toolNames.Add("gift__icon");
        toolNames.Add("book__icon");
        toolNames.Add("handphone_icon");
    }

    void initTools()
    {
        // A copy of the UIEffect position taken at init time and captured by the tool3 handler, so
        // later moves of UIEffect do not change where those particles appear.
        Vector3 offsetV3 = UIEffect.transform.position;
        Vector3 offsetCenter = new Vector3(offsetV3.x, offsetV3.y, offsetV3.z);

        tool1 = getTool("tool1");
        tool1.OnFinished += delegate (BaseTool tool) {
            BoardEffect();
            done[0] = true;
            CheckFinish("tool1");
        };

        tool2 = getTool("tool2");
        tool2.OnFinished += delegate (BaseTool tool) {
            // Tool5's UGUIDrag is enabled only here, so tool5 becomes draggable once the tool2
            // step is finished.
            tool5.gameObject.GetComponent<UGUIDrag>().enabled = true;
            BoardEffect();
            done[1] = true;
            CheckFinish("tool2");
        };

        tool3 = getTool("tool3");
        tool3.OnFinished += delegate (BaseTool tool) {
            BoardEffect();
            showToolParticles(offsetCenter);
            done[2] = true;
            CheckFinish("tool3");
        };

        tool4 = getTool("tool4");
        tool4.OnFinished += delegate (BaseTool tool) {
            BoardEffect();
            done[3] = true;
            CheckFinish("tool4");
        };

        tool5 = getTool("tool5");
        tool5.OnFinished += delegate (BaseTool tool) {
            BoardEffect();
            done[4] = true;
            CheckFinish("tool5");
        };

    }

    void ShowButton()
    {
        // Tools scale up to 1 in order, with delays of 0, 0.3, 0.5, 0.8 and 1.1 seconds.
        tool1.gameObject.transform.DOScale(1, 0.5f);
        tool2.gameObject.transform.DOScale(1, 0.5f).SetDelay(0.3f);
        tool3.gameObject.transform.DOScale(1, 0.5f).SetDelay(0.5f);
        tool4.gameObject.transform.DOScale(1, 0.5f).SetDelay(0.8f);
        tool5.gameObject.transform.DOScale(1, 0.5f).SetDelay(1.1f);
    }







    void BoardEffect()
    {
        // FastBeyond360 makes the board spin a full turn in one second; a plain rotate to 360
        // would land on the same angle as 0 and not turn.
        taskBoard.transform.DOLocalRotate(new Vector3(0, 0, 360), 1,RotateMode.FastBeyond360);
        ShowTaskBoardParticle(taskBoard.transform.position);
    }

    public void SetGift(int index,bool isClick = true)
    {
        if (isClick)
        {
            secondToolOk.gameObject.SetActive(true);
            secondToolOk.transform.DOScale(1,1);
            ShowSecondToolParticle();
        }
        // For example, index 3 loads Level4/gift/gift_3.png. With isClick false, the gift is
        // swapped without showing the OK button or the particle.
        string name = "Level4/gift/gift_" + index + ".png";
        ResManager.Instance.LoadTexture2DFromStreamingAsset(name, obj =>
        {
            // The loaded texture replaces the gift frame on the girl's armature. The frame is then
            // reset to unit scale and placed at y 0.11, z -1 locally.
            girl.ChangeSpriteFrame(gift, obj, mat, true);
            gift.transform.localScale = Vector3.one;
            gift.transform.localPosition = new Vector3(gift.transform.localPosition.x, 0.11f, -1.0f);
        }, false, true);
    }

    protected void ShowSecondToolParticle()
    {
        AudioManager.Instance.PlaySoundEffect("Sound/UI/shiny");
        GameObject particle = Instantiate(Resources.Load<GameObject>("Particle/toolshine"));
        // Parented with worldPositionStays false, then moved onto the gift's world position and
        // scaled to 0.4.
        particle.transform.SetParent(gift.transform, false);
        particle.transform.position = gift.transform.position;
        particle.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
    }

    public void FinishTool2(int figureIndex,Color color,GameObject sticker)
    {
        // Each slot under stickerGroup keeps one sticker copy: the previous first child is
        // destroyed before a fresh copy of the passed object is added.
        this.sticker = sticker;
        foreach(Transform child in stickerGroup)
        {
            if (child.childCount > 0)
            {
                Destroy(child.GetChild(0).gameObject);
            }
           GameObject ob = Instantiate(this.sticker, child);
            ob.transform.localScale = new Vector3(0.4f,0.4f,1);
        }
        paintParticle.SetActive(true);
        // The chosen values and the door colors are applied only when the one-second particle
        // tween ends, so Color and Figure still return the old values during that second.
        paintParticle.transform.DOLocalMoveX(-193f, 1).OnComplete(() =>
        {
            paintParticle.SetActive(false);

            tool2.finishTool();
            this.figureIndex = figureIndex;
            paintColor = color;
            // Figure 0 means none was picked, so the figure image is hidden instead of loaded.
            if (figureIndex != 0)
            {
                string path = GameConfigs.GetStreamPath("Level4/figure/figure_", figureIndex);
                ResManager.Instance.LoadSpriteFromStreamingAsset(path, obj => {
                    figure.sprite = obj;
                    figure.gameObject.SetActive(true);

                }, new Vector2(0.5f, 0.5f));
            }
            else
            {
                figure.gameObject.SetActive(false);
            }

            door.color = color;
            lockDoor.color = color;
        });
    }

    public void FinishTool3()
    {
        anim.Play("lv4_girl_standby");
        tool3.finishTool();
        giftParent.SetActive(false);
        // Closes the gift step by hiding the second tool bar at once and bringing the main tool
        // plate back, the reverse of ShowScenondTool.
        secondTool.hideTools(0f, false);
        toolsPlate.popTools();
    }

    public void FinishTool1()
    {
        tool1.finishTool();
        classScedule.enabled = true;
    }

    public void FinishTool5()
    {
        tool5.finishTool();
    }

    public void FinishTool4()
    {
        tool4.finishTool();
        bookObj.SetActive(true);
    }
    public void CheckFinish(string name)
    {
        onToolDone(name);
        
    }

    public  void ShowScenondTool()
    {
        // Swaps to the gift step: the girl plays her gift clip, the gift objects and the second
        // tool bar named Gift appear, and the main tools hide.
        anim.Play("lv4_girl_g");
        giftParent.SetActive(true);
        secondTool.ShowSecondTool("Gift");
        secondTool.popTools();

        toolsPlate.hideTools(0f);

        
    }

    protected override void LevelFinish()
    {
        // Records level 4 as reached before the delayed scene load begins.
        Singleton<GameManager>.Instance.SetMaxLevel(4);

        LoadingManager.SCENE_NAME = "Map";
        StartCoroutine(LoadScene());
    }

    IEnumerator LoadScene()
    {
        // The waits are 1.5 seconds before the tools hide, 1 more before levelDone, then 4 more,
        // so the Loading scene starts about 6.5 seconds after LevelFinish.
        yield return new WaitForSeconds(1.5f);
        SetButtonState(false);
        toolsPlate.hideTools(0);
        yield return new WaitForSeconds(1.0f);
        levelDone();
        yield return new WaitForSeconds(4);
        Singleton<GameManager>.Instance.HomeTOMap = false;
        SceneManager.LoadSceneAsync("Loading");
    }
}
