/*
 * Drives the music room level: five tools whose finishes fill done slots, a timed intro and
 * ending, and callbacks that tool scripts reach through the static Instance. Start wires each
 * tool's OnFinished handler and keeps the guitar tool undraggable until four tools finish. The
 * intro ends by popping the tool plate. The ground tool switches to a second plate whose OK button
 * finishes tool 5. LevelFinish runs the ending, which calls levelDone about 19 s later and shows
 * the end preview a second after that.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using Spine.Unity;
using Bones2D;

public class MusicRoomUI : UIController
{

    public Transform UIEffect;
    public Image tool2_image;
    public Image light_image;
    public Sprite tool2_default;

    public Button secondToolOk;

    BaseTool tool1;
    BaseTool tool2;
    BaseTool tool3;
    BaseTool tool4;
    BaseTool tool5;

    #region
    public SpriteRenderer groundItem;
    public Transform sound;
    public GameObject note1;
    public GameObject note2;
    public GameObject animBg;
    public GameObject pole;
    public Image canvasPaint;

    public Armature girl;
    public Armature girlEnd;
    public LockIcon levelLock;
    public SkeletonAnimation boyAnim;
    public Animator anim;
    public Animator boyEndAnim;

    public GameObject EndPreView;
    /// <summary>
    /// GroundTool, GuitarWindow and SoundWindow call back through this, so it stays unset until
    /// this Start has run.
    /// </summary>
    public static MusicRoomUI Instance;
    #endregion

    protected override void Start()
    {
        base.Start();
        Instance = this;
        initTools();
        SetDialogState(false);
        SetButtonState(false);
        StartCoroutine(GilrLayer());
        light_image.enabled = false;
        tool2.gameObject.GetComponent<UGUIDrag>().enabled = false;

        // The OK button shown by SetGroundImage completes tool 5.
        secondToolOk.onClick.AddListener(() =>
        {
            FinishTool5();
        });
    }

    #region anim
    public override void StartAnim()
    {
        base.StartAnim();
        StartCoroutine(StartOpenAnim());
    }

    /// <summary>
    /// Waits a second, then shows the dialog with an x scale of -1 and runs the boy's first clip.
    /// The girl's opening clip starts only when that clip completes.
    /// </summary>
    IEnumerator StartOpenAnim()
    {
        yield return new WaitForSeconds(1f);
        SetDialogState(true);
        dialogBg.gameObject.transform.localScale = new Vector3(-1, 1, 1);
        text.transform.localScale = new Vector3(-1, 1, 1);
        StartCoroutine(PlayOpenSound());
        boyAnim.AnimationState.SetAnimation(0, "lv6_boy_o_1", false).Complete += (x) =>
        {
            anim.Play("lv6_girl_o");
        };
    }

    /// <summary>
    /// Walks the boy to x -1.58 over 1 s and then starts the guitar music. PlayEndSound runs its
    /// own timeline from the same moment, and its 13.5 s wait is what stops that music.
    /// </summary>
    public void EndAnim()
    {
        SetButtonState(false);
        AudioManager.Instance.StopBgMusic();
        StartCoroutine(PlayEndSound());
        boyEndAnim.gameObject.transform.DOLocalMoveX(-1.58f, 1f).OnComplete(() =>
        {
            SetDialogState(false);
            boyEndAnim.Play("lv6_guitar");
            AudioManager.Instance.PlayMusic("Sound/AnimSound/Ending6/guita play");
        });
        girlEnd.gameObject.GetComponent<Animator>().Play("lv6_girl_e");
    }

    IEnumerator PlayEndSound()
    {
        // After 13.5 s of guitar, the proposal line appears, the voice follows 0.3 s later, and
        // levelDone runs 5.5 s after that. One second later the boy and pole hide and the preview
        // shows, about 20.3 s in all.
        yield return new WaitForSeconds(13.5f);
        AudioManager.Instance.StopMusicByPath("Sound/AnimSound/Ending6/guita play");
        SetDialogState(true);
        text.text = "Rebecca, I like you. Can you be my girlfriend?";
        dialogBg.gameObject.transform.localScale = new Vector3(-1, 1, 1);
        text.transform.localScale = new Vector3(-1, 1, 1);
        boyEndAnim.Play("lv6_boy_e");
        yield return new WaitForSeconds(0.3f);
        AudioManager.Instance.PlaySoundEffect("Sound/AnimSound/Ending6/Mike");
        yield return new WaitForSeconds(5.5f);
        SetDialogState(false);
        AudioManager.Instance.StopAll();
        levelDone();
        yield return new WaitForSeconds(1f);
        boyEndAnim.gameObject.SetActive(false);
        pole.SetActive(false);
        EndPreView.SetActive(true);
    }

    /// <summary>
    /// Runs alongside StartOpenAnim. The voice plays at 0.6 s, the reply bubble is unflipped after
    /// 5 s and voiced 0.4 s later, and after 2.5 s more the flipped bubble returns with the last
    /// line.
    /// </summary>
    IEnumerator PlayOpenSound()
    {
        yield return new WaitForSeconds(0.6f);
        AudioManager.Instance.PlaySoundEffect("Sound/AnimSound/Opening6/Mike1");
        yield return new WaitForSeconds(5);
        dialogBg.gameObject.transform.localScale = new Vector3(1, 1, 1);
        text.transform.localScale = new Vector3(1, 1, 1);
        text.text = "Okay. Anything in particular?";
        yield return new WaitForSeconds(0.4f);
        AudioManager.Instance.PlaySoundEffect("Sound/AnimSound/Opening6/rebecca1");
        yield return new WaitForSeconds(2.5f);
        text.text = "Just come. It’s a secret. I’ll see you later.";
        dialogBg.gameObject.transform.localScale = new Vector3(-1, 1, 1);
        text.transform.localScale = new Vector3(-1, 1, 1);
        anim.Play("lv6_girl_o_standby");
        // When the boy's second clip completes, the boy, girl and background slide to x 12, the
        // tool plate pops and the dialog closes.
        boyAnim.AnimationState.SetAnimation(0, "lv6_boy_o_2", false).Complete += (x) =>
        {
            boyAnim.AnimationState.SetAnimation(0, "lv6_boy_o_1", true);
            boyAnim.gameObject.transform.DOLocalMoveX(12, 0.8f);
            anim.gameObject.transform.DOLocalMoveX(12, 0.8f);
            animBg.gameObject.transform.DOLocalMoveX(12, 0.8f);
            // Subscribed before popTools, so ShowButton is attached by the time the plate raises
            // OnPopTools.
            toolsPlate.OnPopTools += ShowButton;
            toolsPlate.popTools();
            SetDialogState(false);
            pole.SetActive(true);
            // Destroyed once the 0.8 s slide tweens started above have played.
            Destroy(boyAnim.gameObject, 0.8f);
            Destroy(anim.gameObject, 0.8f);
            SetButtonState(true);
        };
        // This wait starts right after the clip is set, not after it completes, so Mike2 plays 0.6
        // s into the second boy clip.
        yield return new WaitForSeconds(0.6f);
        AudioManager.Instance.PlaySoundEffect("Sound/AnimSound/Opening6/Mike2");
    }

    #endregion

    protected override void InitToolName()
    {
        base.InitToolName();
        toolNames.Add("broom1_icon");
        toolNames.Add("guitar_icon");
        toolNames.Add("brush1_icon");
        toolNames.Add("sound1_icon");
        toolNames.Add("tags1_icon");
    }

    IEnumerator GilrLayer()
    {
        // Raises both girl armatures to sorting order 7 after a 0.2 s delay rather than in Start
        // itself.
        yield return new WaitForSeconds(0.2f);
        girl.sortingOrder = 7;
        girlEnd.sortingOrder = 7;
    }

    void initTools()
    {
        // The effect center is read once here and captured by the tool 1 and tool 5 handlers, the
        // only ones that spawn particles at it.
        Vector3 center = UIEffect.transform.position;
        Vector3 offsetCenter = new Vector3(center.x, center.y, center.z);
        tool1 = getTool("tool1");
        tool1.OnFinished += (tool) =>
        {
            BoardEffect();
            showToolParticles(offsetCenter);
            // Each handler marks its own done slot, index 0 for tool1 through 4 for tool5, before
            // CheckFinish counts.
            done[0] = true;
            CheckFinish("tool1");
        };
        tool2 = getTool("tool2");
        tool2.OnFinished += (tool) =>
        {
            BoardEffect();

            done[1] = true;
            CheckFinish("tool2");
        };
        tool3 = getTool("tool3");
        tool3.OnFinished += (tool) =>
        {
            BoardEffect();

            done[2] = true;
            CheckFinish("tool3");
        };
        tool4 = getTool("tool4");
        tool4.OnFinished += (tool) =>
        {
            BoardEffect();
            done[3] = true;
            CheckFinish("tool4");
        };
        tool5 = getTool("tool5");
        tool5.OnFinished += (tool) =>
        {
            BoardEffect();
            showToolParticles(offsetCenter);
            done[4] = true;
            CheckFinish("tool5");
        };
      
    }

    void BoardEffect()
    {
        taskBoard.transform.DOLocalRotate(new Vector3(0, 0, 360), 1f, RotateMode.FastBeyond360);
        ShowTaskBoardParticle(taskBoard.transform.position);
    }

    void ShowButton()
    {
        // Tools scale in at 0, 0.3, 0.5, 0.8 and 1.1 s in the order 1, 4, 3, 5, 2, so the locked
        // guitar tool appears last.
        tool1.gameObject.transform.DOScale(1, 0.5f);
        tool4.gameObject.transform.DOScale(1, 0.5f).SetDelay(0.3f);
        tool3.gameObject.transform.DOScale(1, 0.5f).SetDelay(0.5f);
        tool5.gameObject.transform.DOScale(1, 0.5f).SetDelay(0.8f);
        tool2.gameObject.transform.DOScale(1, 0.5f).SetDelay(1.1f);
    }

    public void SetGroundImage(int index, bool isClick = true)
    {
        // GroundTool passes false, so hovering only loads the image. A click also shows the OK
        // button, grows it to full size over 1 s from the zero scale GroundTool set, and adds the
        // shine.
        if (isClick)
        {
            secondToolOk.gameObject.SetActive(true);
            secondToolOk.transform.DOScale(1, 1);
            ShowSecondToolParticle();
        }
        // For index 2 this loads Level6/ground/ground_2.png. The item is activated only once the
        // sprite arrives.
        string path = "Level6/ground/ground_" + index + ".png";
        ResManager.Instance.LoadSpriteFromStreamingAsset(path, (obj) =>
        {
            groundItem.sprite = obj;
            groundItem.gameObject.SetActive(true);
        });
    }

    protected void ShowSecondToolParticle()
    {
        AudioManager.Instance.PlaySoundEffect("Sound/UI/shiny");
        GameObject g = GameObject.Instantiate<GameObject>(Resources.Load<GameObject>("Particle/toolshine")); ;
        // Parented without keeping world position, then moved onto the ground item and shrunk to
        // 0.4.
        g.transform.SetParent(groundItem.transform, false);
        g.transform.position = groundItem.transform.position;
        g.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
    }

    public void ShowSecond()
    {
        secondTool.ShowSecondTool("Ground");
        secondTool.popTools();
        toolsPlate.hideTools();
    }

    public void FinishTool3(Color color)
    {
        tool3.finishTool();
        canvasPaint.color = color;
    }

    public void FinishTool2()
    {
        tool2.finishTool();
    }

    public void FinishTool5()
    {
        tool5.finishTool();
        secondTool.hideTools(0,false);
        // The main plate returns only while fewer than five tools count as finished.
        if (GetFinishTooCount<5)
        {
            toolsPlate.popTools();
        }
    }

    public void FinishTool4()
    {
        tool4.finishTool();
        note1.SetActive(true);
        note2.SetActive(true);
        // Four 1 s yoyo loops pulse the speaker from 1 up to 1.2 and back twice, then the notes
        // hide.
        sound.DOScale(1.2f, 1).SetLoops(4, LoopType.Yoyo).OnComplete(() =>
        {
            sound.transform.DOScale(1, 1);
            note1.SetActive(false);
            note2.SetActive(false);
        });
    }

    public void CheckFinish(string name)
    {
        onToolDone(name);
        // At four finished tools the guitar is unlocked, the ending pair walks in and the light
        // starts pulsing; the fifth finish leaves them running.
        if (GetFinishTooCount == 4)
        {
            light_image.enabled = true;
            tool2.gameObject.GetComponent<UGUIDrag>().enabled = true;
            tool2.tool_default_Image.sprite = tool2_default;

            girlEnd.gameObject.SetActive(true);
            boyEndAnim.gameObject.SetActive(true);
            girlEnd.gameObject.transform.DOLocalMoveX(1.61f, 1);
            boyEndAnim.gameObject.transform.DOLocalMoveX(-0.63f, 1);
            // The target alpha is 0, so the light fades toward transparent yellow over 2 s and,
            // with -1 loops, restarts endlessly.
            light_image.DOColor(new Color(1f, 237f / 255, 0f, 0f), 2).SetLoops(-1);
        }
    }

    public void HideCanvasPaint()
    {
        // Hides each child of the paint canvas, while the canvas image itself stays active.
        if (canvasPaint.transform.childCount>0)
        {
            foreach (Transform child in canvasPaint.transform)
            {
                child.gameObject.SetActive(false);
            }
        }
    }

    protected override void LevelFinish()
    {
        // Records 6 through SetMaxLevel and sets Map as the loading destination before the ending
        // plays.
        GameManager.Instance.SetMaxLevel(6);
        LoadingManager.SCENE_NAME = "Map";
        EndAnim();
        toolsPlate.hideTools();
    }
}
