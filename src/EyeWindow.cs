/*
 * Runs the eye makeup popup. The tab set by SetType decides what Paint loads: lash and highlight
 * sprites, whose indices go to GameManager, or an eyeshadow texture that the mouse paints onto a
 * canvas. On close the painted texture is stored, and MakeUpUI.FinishTool3 applies all three
 * results to the character. SetType must run before Paint, since Paint branches on the stored
 * type.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class EyeWindow : PopWindow
{
    private EyeToolType type;
    public GameObject openEye;
    public Button ok;
    public Button delete;

    public SpriteRenderer eyelashOpen;
    public SpriteRenderer eyelashClose;
    public SpriteRenderer eyeShadow;
    public SpriteRenderer eyelight;

    public GameObject eyeshadowContent;
    public GameObject eyelightContent;
    public GameObject eyelashContent;

    public static EyeWindow Instance;
    public RectTransform scrollContent;

    public Sprite eyeOpen;
    public Sprite eyeClose;

    public RenderTexturePainter paintCanvas;
    public RenderTexturePainter tempPaintCanvas;

    /// <summary>
    /// Marks that an eyeshadow was picked. Start calls Paint(1) in eyeshadow mode, so this is
    /// already true after Start and OnClosed stores the canvas texture.
    /// </summary>
    private bool ChangePaintTex = false;
    /// <summary>
    /// Gates mouse painting in Update; SetType clears it and only an eyeshadow Paint sets it.
    /// </summary>
    public bool isCanDraw = false;

    public override void Start()
    {
        Instance = this;
        isCanDraw = false;
        ChangePaintTex = false;
        paintCanvas.canvasAlpha = 0.8f;
        tempPaintCanvas.canvasAlpha = 0.8f;


        delete.onClick.AddListener(() =>
        {
            BackWindow backWindow = PopWindowMgr.Instance.Open<BackWindow>("BackWindow", WindowAnimationType.ScaleFromCenter);
            backWindow.SetBgAndClick(BackType.ClearEye);
            backWindow.SetEyeWindow(this);
        });

        ok.onClick.AddListener(() =>
        {
            showToolParticles();
            Close();

        });

        // Opens on the eyeshadow tab with the first eyeshadow texture loaded, so painting is
        // possible at once.
        SetType(EyeToolType.Eyeshadow);
        Paint(1);
        StartCoroutine( Back());
    }

    private IEnumerator Back()
    {
        // After 0.5 s the item list is shown and slides to x = 0 over one second, keeping its y.
        yield return new WaitForSeconds(0.5f);
        scrollContent.gameObject.SetActive(true);
        scrollContent.DOAnchorPos(new Vector2(0,scrollContent.anchoredPosition.y), 1);
    }

    protected override void OnClosed()
    {
        base.OnClosed();
        // The texture must be stored before FinishTool3 runs, since that call hands
        // GameManager.eyeshadowTexture to the character.
        if (ChangePaintTex)
        {
            GameManager.Instance.eyeshadowTexture = paintCanvas.canvasMat.mainTexture;
        }
        MakeUpUI.Instance.FinishTool3();
    }

    public void Paint(int index)
    {
        // Each branch builds a path from the index. For example, index 3 in eyelight mode gives
        // Level2/eyelight/eyelight_3.png.
        string url = string.Empty;
        switch (type)
        {
            case EyeToolType.Eyelash:
                url = "Level2/eyelashOpen/eyelashOpen_" + index + ".png";
                ResManager.Instance.LoadSpriteFromStreamingAsset(url, (Sprite sp) =>
                {
                    eyelashOpen.sprite = sp;
                    string sprite = "eyelashClose_" + index;
                    eyelashClose.sprite = SpriteManager.GetSprite(sprite);
                }, new Vector2(0.5f, 0.5f));
                GameManager.Instance.eyeLashIndex = index;
                break;
            case EyeToolType.Eyelight:
                 url = "Level2/eyelight/eyelight_" + index + ".png"; 
                ResManager.Instance.LoadSpriteFromStreamingAsset(url, (Sprite sp) =>
                {
                    eyelight.sprite = sp;
                }, new Vector2(0.5f, 0.5f));
                GameManager.Instance.eyeFigureIndex = index;
                break;
            case EyeToolType.Eyeshadow:
                // Choosing an eyeshadow enables painting; the loaded texture becomes the
                // sourceTexture of both canvases through SetTexture.
                isCanDraw = true;
                ChangePaintTex = true;
                url = "Level2/eyeshadow/eyeshadow_" + index + ".png";
                ResManager.Instance.LoadTexture2DFromStreamingAsset(url, (Texture2D tex) => {

                    SetTexture(tex);
                },false,true);

                break;
            default:
                break;
        }
    }

    public void SetType(EyeToolType type)
    {
        // Switching tabs always stops painting until an eyeshadow is picked again. Lash mode shows
        // the open eye; the other two modes show the closed eye.
        isCanDraw = false;
        this.type = type;
        switch (type)
        {
            case EyeToolType.Eyelash:
                eyelashOpen.gameObject.SetActive(true);
                eyelashClose.gameObject.SetActive(false);
                openEye.gameObject.SetActive(true);
                eyelashContent.SetActive(true);
                eyeshadowContent.SetActive(false);
                eyelightContent.SetActive(false);
                break;
            case EyeToolType.Eyelight:
                eyelashOpen.gameObject.SetActive(false);
                eyelashClose.gameObject.SetActive(true);
                openEye.gameObject.SetActive(false);
                eyelashContent.SetActive(false);
                eyeshadowContent.SetActive(false);
                eyelightContent.SetActive(true);
                break;
            case EyeToolType.Eyeshadow:
                eyelashOpen.gameObject.SetActive(false);
                eyelashClose.gameObject.SetActive(true);
                openEye.gameObject.SetActive(false);
                eyelashContent.SetActive(false);
                eyeshadowContent.SetActive(true);
                eyelightContent.SetActive(false);
                break;
            default:
                break;
        }
    }

    private void Update()
    {

        // A stroke builds up on tempPaintCanvas while the left button is held and is merged into
        // paintCanvas on release.
        if (isCanDraw)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // On press the temporary canvas gets its pen cutoff and drawing blend factors; the
                // release branch puts the blend factors back.
                tempPaintCanvas.penMat.SetFloat("_Cutoff", 0.99f);
                tempPaintCanvas.canvasMat.SetFloat("_BlendSrc", 5);
                tempPaintCanvas.canvasMat.SetFloat("_BlendDst", 10);
            }

            if (Input.GetMouseButton(0))
            {
                tempPaintCanvas.Drawing(Input.mousePosition);
            }

            if (Input.GetMouseButtonUp(0))
            {
                paintCanvas.EndDraw(); //保存当前笔刷到目标纹理
                tempPaintCanvas.EndDraw(); //保存当前笔刷到目标纹理
                tempPaintCanvas.canvasMat.SetFloat("_BlendSrc", 1);
                tempPaintCanvas.canvasMat.SetFloat("_BlendDst", 0);
                paintCanvas.isErase = false;
                // The temporary canvas material is stamped once onto paintCanvas's render texture,
                // at the screen position of the temporary canvas and at scale 1.0. The temporary
                // canvas is then cleared for the next stroke.
                paintCanvas.ClickDraw(Camera.main.WorldToScreenPoint(tempPaintCanvas.transform.position), Camera.main, paintCanvas.renderTexture, 1.0f, tempPaintCanvas.canvasMat);
                tempPaintCanvas.ClearCanvas();
            }
        }

    }

    public void SetTexture(Texture tex)
    {
        paintCanvas.sourceTexture = tex;
        tempPaintCanvas.sourceTexture = tex;
    }

    public void Reset()
    {
        // Clears both canvases, restores the default lash sprites and zeroes the stored lash and
        // highlight indices. GameManager.eyeshadowTexture is left as is; OnClosed overwrites it.
        paintCanvas.ClearCanvas();
        tempPaintCanvas.ClearCanvas();
        eyelashOpen.sprite = eyeOpen;
        eyelashClose.sprite = eyeClose;
        eyelight.sprite = null;
        GameManager.Instance.eyeLashIndex = 0;
        GameManager.Instance.eyeFigureIndex = 0;
    }

}
