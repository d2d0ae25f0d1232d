/*
 * Drives the second makeup level. An opening Spine animation plays, then the tool plate pops, the
 * tools are wired to finish handlers and the character slides in. Each tool's finish path applies
 * results to GirlRoleManager and reports to onToolDone through CheckFinish. At the end the level
 * waits, hides the tools and loads the Loading scene.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Collections;
using Spine.Unity;

public class MakeUpUI : UIController
{
    public Button secondToolOk;
    public Transform UIEffect;
    public Transform blusherTrans;

    NecklaceType type;

    private BaseTool tool1;
    private BaseTool tool2;
    private BaseTool tool3;
    private BaseTool tool4;
    private BaseTool tool5;
    /// <summary>
    /// Unlike the other tools, tool6 is not fetched by getTool; it is public, and FinishTool1 shows
    /// it in place of tool1.
    /// </summary>
    public BaseTool tool6;

    public GirlRoleManager role;
    public SkeletonAnimation OpenAnim;

    public static MakeUpUI Instance;

    #region 初始化
    protected override void Start()
    {
        base.Start();
        Instance = this;
        SetButtonState(false);
        SetDialogState(false);
        // The second-level OK button, revealed by SetBlusher, ends tool5.
        secondToolOk.onClick.AddListener(()=> {
            FinishTool5();
        });
    }

    public override void StartAnim()
    {
        base.StartAnim();
        StartOpenAnim();
    }

    protected override void InitToolName()
    {
        base.InitToolName();
        toolNames.Add("combicon");
        toolNames.Add("pufficon");
        toolNames.Add("Eyeshadowicon");
        toolNames.Add("lipstickicon");
        toolNames.Add("blushericon");
    }
    #endregion

    #region 动画
    /// <summary>
    /// 开局动画
    /// </summary>
    public void StartOpenAnim()
    {
        SetDialogState(true);
        StartCoroutine(PlayOpenSound());
        // Everything else waits for the one-shot opening animation lv2_o to complete. ShowButton
        // is subscribed before the plate pops, the intro slides off and is destroyed after its
        // one-second move, and the character slides in.
        OpenAnim.AnimationState.SetAnimation(0, "lv2_o", false).Complete += delegate {
            toolsPlate.OnPopTools += ShowButton;
            toolsPlate.popTools();
            initTools();
            SetDialogState(false);
            OpenAnim.transform.DOLocalMoveX(12, 1);
            role.gameObject.SetActive(true);
            role.transform.DOLocalMoveX(1.05f, 1);

            SetButtonState(true);
            Destroy(OpenAnim.gameObject, 1f);
        };

    }

    private IEnumerator PlayOpenSound()
    {
        yield return new WaitForSeconds(0.2f);
        AudioManager.Instance.PlaySoundEffect("Sound/AnimSound/Opening2/opening animation2");
    }

    private void initTools()
    {
        var pos = UIEffect.transform.position;
        // The effect position is copied once, so particles from every handler appear where
        // UIEffect was at setup.
        Vector3 offsetCenter = new Vector3(pos.x, pos.y, pos.z);
        tool1 = getTool("tool1");
        tool2 = getTool("tool2");
        // done slots do not follow tool numbers: tool6 sets done[0], and tool2 to tool5 set
        // done[1] to done[4]. tool1 has no handler and is replaced by tool6.
        tool2.OnFinished += (BaseTool tool) => {
            role.Happy();
            // Only tool2 reports itself from its handler; tool3 to tool6 report through their
            // FinishTool methods.
            CheckFinish("tool2");
            BoardEffect();

            showToolParticles(offsetCenter);
            done[1] = true;
        };
        tool3 = getTool("tool3");
        tool3.OnFinished += (BaseTool tool) => {
            role.Happy();
            BoardEffect();
            done[2] = true;
        };
        tool4 = getTool("tool4");
        tool4.OnFinished += (BaseTool tool) =>
        {
            role.Happy();
            BoardEffect();
            done[3] = true;
        };
        tool5 = getTool("tool5");
        tool5.OnFinished += (BaseTool tool) => {
            role.Happy();
            BoardEffect();
            showToolParticles(offsetCenter);
            done[4] = true;
            
        };
        tool6.OnFinished += (BaseTool tool) => {
            role.Happy();
            BoardEffect();

            showToolParticles(offsetCenter);
            done[0] = true;
        };
    }

    private void ShowButton()
    {
        // Staggered pop-in: tool1 starts at once, then the others follow with delays of 0.3, 0.5,
        // 0.8 and 1.1 s, each scaling up over 0.5 s.
        tool1.gameObject.transform.DOScale(1, 0.5f);
        tool2.gameObject.transform.DOScale(1, 0.5f).SetDelay(0.3f);
        tool3.gameObject.transform.DOScale(1, 0.5f).SetDelay(0.5f);
        tool4.gameObject.transform.DOScale(1, 0.5f).SetDelay(0.8f);
        tool5.gameObject.transform.DOScale(1, 0.5f).SetDelay(1.1f);
    }

    private void BoardEffect()
    {
        // FastBeyond360 makes the board spin a full turn instead of treating 360 as its current
        // angle.
        taskBoard.transform.DOLocalRotate(new Vector3(0, 0, 360), 1, RotateMode.FastBeyond360);
        ShowTaskBoardParticle(taskBoard.transform.position);
    }
    #endregion

    #region 检查是否全部完成
    public void CheckFinish(string name)
    {
        onToolDone(name);
    }

    protected override void LevelFinish()
    {
        GameManager.Instance.SetMaxLevel(2);
        LoadingManager.SCENE_NAME = "Map";
        StartCoroutine(LoadScene());
    }
    IEnumerator LoadScene()
    {
        // The total delay before loading is 6.5 s: 1.5 s, hide buttons and tools, 1 s, levelDone,
        // then 4 s.
        yield return new WaitForSeconds(1.5f);
        SetButtonState(false);
        toolsPlate.hideTools(0);
        yield return new WaitForSeconds(1);
        levelDone();
        yield return new WaitForSeconds(4f);

        GameManager.Instance.HomeTOMap = false;
        var async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Loading");
    }
	#endregion

	#region 完成工具执行内容
	public void FinishTool3()
    {
        // Called from EyeWindow.OnClosed after it has stored the eyeshadow texture; the highlight
        // and lash indices were stored by EyeWindow.Paint.
        tool3.finishTool();
        role.SetEyelight(GameManager.Instance.eyeFigureIndex);
        role.SetEyeLash(GameManager.Instance.eyeLashIndex);
        role.SetEyeShadow(GameManager.Instance.eyeshadowTexture);
        CheckFinish("tool3");
    }

    public void FinishTool4()
    {
        tool4.finishTool();
        CheckFinish("tool4");
        // Lip style wins over lip figure, which wins over colour alone. For example, style 0 and
        // figure 2 load the smallmouthfigure up and down textures for index 2, tinted if a colour
        // index is stored.
        if (GameManager.Instance.lipStyleIndex != 0)
        {
            string lipUpUrl = GameConfigs.GetStreamPath("Level2/smallmouthstyle/smallmouthstyleup_", GameManager.Instance.lipStyleIndex);
            string lipDownUrl = GameConfigs.GetStreamPath("Level2/smallmouthstyle/smallmouthstyledown_", GameManager.Instance.lipStyleIndex);
            role.SetLip(GameManager.Instance.lipStyleIndex, lipUpUrl, lipDownUrl, true);
        }
        else if (GameManager.Instance.lipFigureIndex != 0)
        {
            string lipUpUrl = GameConfigs.GetStreamPath("Level2/smallmouthfigure/smallmouthfigureup_", GameManager.Instance.lipFigureIndex);
            string lipDownUrl = GameConfigs.GetStreamPath("Level2/smallmouthfigure/smallmouthfiguredown_", GameManager.Instance.lipFigureIndex);
            role.SetLip(GameManager.Instance.lipFigureIndex, lipUpUrl, lipDownUrl);
        }
        else
        {
            role.SetLipColor(GameManager.Instance.lipColorIndex);
        }
        
    }

    public void SetBlusher(int index)
    {
        // Reveals the OK button over one second; picking a blusher does not finish tool5 until
        // that button is pressed.
        secondToolOk.gameObject.transform.DOScale(1, 1);
        GameManager.Instance.blusherIndex = index;
        role.SetBlusher(index);
        ShowSecondToolParticle();
    }

    #region 2级工具特效
    protected void ShowSecondToolParticle()
    {
        AudioManager.Instance.PlaySoundEffect("Sound/UI/shiny");
        GameObject Particle = Instantiate(Resources.Load<GameObject>("Particle/toolshine"));
        Particle.transform.SetParent(blusherTrans,false);
        Particle.transform.position = blusherTrans.position;
        Particle.transform.localScale =  new Vector3(0.4f, 0.4f, 0.4f);
    }
    #endregion

    public void FinishTool5()
    {
        tool5.finishTool();
        CheckFinish("tool5");
        // Hiding the second tool panel pops the main tool plate back.
        HideTool();
    }

    public void ShowSecondTool(string name)
    {
        secondTool.ShowSecondTool(name);
        secondTool.popTools();
        toolsPlate.hideTools(0);
    }

    public void HideTool()
    {
        secondTool.hideTools(0,false);
        toolsPlate.popTools();
    }

    public void FinishTool1()
    {
        // tool1 is not finished through finishTool. Instead it is hidden, tool6 takes its place,
        // and tool1 is reported done directly.
        tool1.gameObject.SetActive(false);
        tool6.gameObject.SetActive(true);
        CheckFinish("tool1");
    }

    public void FinishTool6()
    {
        tool6.finishTool();
        CheckFinish("tool6");
    }
    #endregion
}
