using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pop-up for lip colour, figure and style. The chosen indices are stored on GameManager and
/// previewed on the large lips; MakeUpUI.FinishTool4 applies them to the character when it closes.
/// </summary>
public class MouthWindow : PopWindow
{
    private MouthToolType type;
    public Button ok;
    public Button delete;

    public GameObject colorContent;
    public GameObject figureContent;
    public GameObject styleContent;

    public Image lipUp;
    public Image lipDown;

    public static MouthWindow Instance;

    private Sprite lipUpDefault;
    private Sprite lipDownDefault;

    public override void Start()
    {
        base.Start();
        // Set in Start, like EyeWindow, so MouthTool and MouthItem toggles reach it once started.
        Instance = this;
        lipUpDefault = lipUp.sprite;
        lipDownDefault = lipDown.sprite;

        delete.onClick.AddListener(() =>
        {
            BackWindow backWindow = PopWindowMgr.Instance.Open<BackWindow>("BackWindow", WindowAnimationType.ScaleFromCenter);
            backWindow.SetBgAndClick(BackType.ClearMouth);
            backWindow.SetMouthWindow(this);
        });

        ok.onClick.AddListener(() =>
        {
            showToolParticles();
            Close();
        });

        SetType(MouthToolType.Color);
    }

    /// <summary>
    /// Closing by any route, not just OK, finishes tool 4 and applies the choices to the character.
    /// </summary>
    protected override void OnClosed()
    {
        base.OnClosed();
        MakeUpUI.Instance.FinishTool4();
    }

    public void SetType(MouthToolType type)
    {
        this.type = type;
        colorContent.SetActive(type == MouthToolType.Color);
        figureContent.SetActive(type == MouthToolType.Figure);
        styleContent.SetActive(type == MouthToolType.Style);
    }

    /// <summary>
    /// Stores the index for the current tab. A style has its own colours and wins over a figure in
    /// FinishTool4, so the last pick wins: a style drops the figure, a figure or a colour drops the
    /// style.
    /// </summary>
    public void Paint(int index)
    {
        GameManager gm = GameManager.Instance;
        switch (type)
        {
            case MouthToolType.Color:
                gm.lipColorIndex = index;
                gm.lipStyleIndex = 0;
                break;
            case MouthToolType.Figure:
                gm.lipFigureIndex = index;
                gm.lipStyleIndex = 0;
                break;
            case MouthToolType.Style:
                gm.lipStyleIndex = index;
                gm.lipFigureIndex = 0;
                break;
        }
        ShowPreview();
    }

    /// <summary>
    /// Shows what FinishTool4 will apply. A colour tints through the character's shared hsv
    /// material, set by the same table the character uses.
    /// </summary>
    private void ShowPreview()
    {
        GameManager gm = GameManager.Instance;
        Material mat = null;
        if (gm.lipColorIndex != 0 && gm.lipStyleIndex == 0)
        {
            GirlRoleManager role = MakeUpUI.Instance.role;
            role.SetMouthColor(gm.lipColorIndex);
            mat = role.hsv;
        }
        lipUp.material = mat;
        lipDown.material = mat;
        if (gm.lipStyleIndex != 0)
        {
            LoadLips(GameConfigs.MouthStyle_Up, GameConfigs.MouthStyle_Down, gm.lipStyleIndex);
        }
        else if (gm.lipFigureIndex != 0)
        {
            LoadLips(GameConfigs.MouthFigure_Up, GameConfigs.MouthFigure_Down, gm.lipFigureIndex);
        }
        else
        {
            lipUp.sprite = lipUpDefault;
            lipDown.sprite = lipDownDefault;
        }
    }

    private void LoadLips(string up, string down, int index)
    {
        ResManager.Instance.LoadSpriteFromStreamingAsset(GameConfigs.GetStreamPath(up, index), (Sprite sp) =>
        {
            lipUp.sprite = sp;
        });
        ResManager.Instance.LoadSpriteFromStreamingAsset(GameConfigs.GetStreamPath(down, index), (Sprite sp) =>
        {
            lipDown.sprite = sp;
        });
    }

    /// <summary>
    /// Clears the three lip choices and shows the default lips.
    /// </summary>
    public void Reset()
    {
        GameManager.Instance.lipColorIndex = 0;
        GameManager.Instance.lipFigureIndex = 0;
        GameManager.Instance.lipStyleIndex = 0;
        ShowPreview();
    }
}
