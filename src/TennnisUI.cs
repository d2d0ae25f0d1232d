/*
 * Level controller for the injury scene. It plays a Spine opening animation alongside timed
 * dialog, then pops the tool plate and wires the tools' OnFinished events. Each handler marks its
 * slot in done and calls onToolDone through CheckFinish. tool4 has no handler; FinishTool4 does
 * its bookkeeping and is called from outside. Finishing tool2 enables dragging of tool5.
 * LevelFinish stores 5 as the max level and leads into the Loading scene with Map as the target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Spine.Unity;
using Spine;
using UnityEngine.SceneManagement;

public class TennnisUI : UIController
{

    public Transform UIEffect;

    public GameObject ball;

    /// <summary>
    /// Fetched by name in initTools; done index is the tool number minus one.
    /// </summary>
    BaseTool tool1;
    BaseTool tool2;
    BaseTool tool3;
    BaseTool tool4;
    BaseTool tool5;

    public SkeletonAnimation OpenAnim;
    /// <summary>
    /// Counts calls to Tool3; tool3 is finished from the fifth call on.
    /// </summary>
    int bandiaCount;

    public GameObject hide;

    /// <summary>
    /// Static access point used by VolleyBallWindow to report the pump step.
    /// </summary>
    public static TennnisUI Instance;

    protected override void Start()
    {
        base.Start();
        Instance = this;
        // initTools runs again when the opening animation completes; it hooks the tools only once.
        initTools();
        bandiaCount = 0;
        SetDialogState(false);
        SetButtonState(false);
    }

    public override void StartAnim()
    {
        base.StartAnim();
        StartOpenAnim();
    }

    public void StartOpenAnim()
    {
        StartCoroutine(PlayOpenSound());
        // The animation is not looped, so Complete fires once when it ends. ShowButton is
        // subscribed to OnPopTools before popTools runs, so the staggered scale-in happens on this
        // pop. Destroy(OpenAnim) removes only the SkeletonAnimation component, after its object
        // starts sliding to x = -12.
        OpenAnim.AnimationState.SetAnimation(0, "animation", false).Complete += delegate
        {
            toolsPlate.OnPopTools += ShowButton;
            toolsPlate.popTools();
            initTools();
            SetDialogState(false);
            OpenAnim.transform.DOLocalMoveX(-12f,1f);
            hide.SetActive(true);
            SetButtonState(true);
            Destroy(OpenAnim);
        };
    }

    /// <summary>
    /// Dialog timeline: the first line appears at 1.7 s with the bubble mirrored (x scale -1), the
    /// second at 2.4 s back at scale 1, the third at 3.9 s, and the fourth at 8.1 s mirrored again.
    /// </summary>
    private IEnumerator PlayOpenSound()
    {
        yield return new WaitForSeconds(1.7f);
		dialogBg.gameObject.transform.localScale = new Vector3(-1, 1, 1);
		text.transform.localScale = new Vector3(-1, 1, 1);
		text.text = "Ouch!";
        SetDialogState(true);
        AudioManager.Instance.PlaySoundEffect("Sound/AnimSound/Opening5/Mike1");
        yield return new WaitForSeconds(0.7f);
        dialogBg.gameObject.transform.localScale = new Vector3(1, 1, 1);
        text.transform.localScale = new Vector3(1, 1, 1);
        text.text = "Oh my genius!.";
        AudioManager.Instance.PlaySoundEffect("Sound/AnimSound/Opening5/Rebecca1");
        yield return new WaitForSeconds(1.5f);
        text.text = "Oh! I am really sorry! This is my first time playing volleyball. I don't know how to play.";
        AudioManager.Instance.PlaySoundEffect("Sound/AnimSound/Opening5/Rebecca2");
        yield return new WaitForSeconds(4.2f);
		dialogBg.gameObject.transform.localScale = new Vector3(-1, 1, 1);
		text.transform.localScale = new Vector3(-1, 1, 1);
		text.text = "Don't worry! I am okay. But geez, you are strong for a girl!";
		SetDialogState(true);
        AudioManager.Instance.PlaySoundEffect("Sound/AnimSound/Opening5/Mike2");
    }

    protected override void InitToolName()
    {
        base.InitToolName();
        toolNames.Add("cuticon");
        toolNames.Add("shoeicon");
        toolNames.Add("bandaidicon");
        toolNames.Add("volleyballicon");
        toolNames.Add("icebagicon");
    }

    void initTools()
    {
        // A non-null tool1 means the handlers are already wired; without this guard the second
        // call would subscribe them again and each finish would run twice.
        if (tool1 != null)
        {
            return;
        }
        Vector3 center = UIEffect.transform.position;
        // Particles for every tool appear at the UIEffect position captured when the tools are
        // wired.
        Vector3 offsetCenter = new Vector3(center.x, center.y,center.z);

        tool1 = getTool("tool1");
        tool1.OnFinished += delegate (BaseTool tool)
        {
            BoardEffect();
            showToolParticles(offsetCenter);
            done[0] = true;
            CheckFinish("tool1");
        };

        tool2 = getTool("tool2");
        tool2.OnFinished += delegate (BaseTool tool)
        {
            // Assumes tool5 carries a UGUIDrag component.
            tool5.gameObject.GetComponent<UGUIDrag>().enabled = true;
            BoardEffect();
            showToolParticles(offsetCenter);
            done[1] = true;
            CheckFinish("tool2");
        };

        tool3 = getTool("tool3");
        tool3.OnFinished += (x) =>
        {
            BoardEffect();
            showToolParticles(offsetCenter);
            done[2] = true;
            CheckFinish("tool3");
        };
        tool4 = getTool("tool4");

        tool5 = getTool("tool5");
        tool5.OnFinished += delegate (BaseTool tool)
        {
            BoardEffect();
            showToolParticles(offsetCenter);
            done[4] = true;
            CheckFinish("tool5");
        };
    }

    void ShowButton()
    {
        // Tools scale in one after another with delays of 0, 0.3, 0.5, 0.8 and 1.1 s.
        tool1.gameObject.transform.DOScale(1f, 0.5f);
        tool2.gameObject.transform.DOScale(1, 0.5f).SetDelay(0.3f);
        tool3.gameObject.transform.DOScale(1, 0.5f).SetDelay(0.5f);
        tool4.gameObject.transform.DOScale(1, 0.5f).SetDelay(0.8f);
        tool5.gameObject.transform.DOScale(1, 0.5f).SetDelay(1.1f);
    }

    void BoardEffect()
    {
        // One full turn of the task board in one second, with particles at its position.
        taskBoard.transform.DOLocalRotate(new Vector3(0f, 0f, 360f), 1f, RotateMode.FastBeyond360);
        ShowTaskBoardParticle(taskBoard.transform.position);
    }

    /// <summary>
    /// Because tool4 has no OnFinished handler, the board effect and done[3] are handled here; no
    /// tool particles are shown, and the ball is made visible.
    /// </summary>
    public void FinishTool4()
    {
        tool4.finishTool();
        BoardEffect();
        done[3] = true;
        CheckFinish("tool4");
        ball.SetActive(true);
    }

    public void Tool3()
    {
        // Each call counts, and every call from the fifth on calls finishTool.
        bandiaCount++;
        if (bandiaCount >= 5)
        {
            tool3.finishTool();
        }
    }

    public void CheckFinish(string name)
    {
        onToolDone(name);
    }

    protected override void LevelFinish()
    {
        Singleton<GameManager>.Instance.SetMaxLevel(5);
        LoadingManager.SCENE_NAME = "Map";
        StartCoroutine(LoadScene());
    }

    /// <summary>
    /// Timeline: after 1.5 s the buttons and tools are hidden, 1 s later levelDone runs, and 4 s
    /// after that the Loading scene loads asynchronously.
    /// </summary>
    IEnumerator LoadScene()
    {
        yield return new WaitForSeconds(1.5f);
        SetButtonState(false);
        toolsPlate.hideTools(0f);
        yield return new WaitForSeconds(1f);
        levelDone();
        yield return new WaitForSeconds(4f);
        Singleton<GameManager>.Instance.HomeTOMap = false;
        SceneManager.LoadSceneAsync("Loading");
    }
}
