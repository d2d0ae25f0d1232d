/*
 * Runs a popup where the player picks a figure, decoration, diamond and paint colour for a
 * necklace, and colours the diamond by painting onto two canvases. Each choice builds a
 * StreamingAssets path from an index and assigns the loaded sprite or texture in a callback. Start
 * wires the OK button and applies defaults, then a coroutine reveals the colour and paint panels
 * and a finger hint in turn. OnEnable shows the necklace chosen in NecklaceUI. OnClosed places a
 * clone of objectClone under the necklacemodule object and hands it to NecklaceUI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class NecklaceDecorationUI : PopWindow
{
    public Button Ok;
    public SpriteRenderer diamond;
    public SpriteRenderer lightSp;
    public SpriteRenderer diamondLight;
    public Material mask;

    public SpriteRenderer figure;
    public SpriteRenderer decorate;
    public SpriteRenderer necklace;

    public RenderTexturePainter paint;
    public RenderTexturePainter tempPaint;
    public Transform paint_trans;
    public Transform tempPaint_trans;
    public RectTransform diamondGroup;

    public GameObject objectClone;
    public GameObject colorObj;
    public GameObject paintObj;

    public FingerTool finger;

    /// <summary>
    /// Assigned in Start rather than Awake, so it is null until this window's Start has run.
    /// </summary>
    public static NecklaceDecorationUI Instance;
    public override void Start()
    {
        // Particles, then FinishTool2, then the temporary painter is hidden before Close runs.
        Ok.onClick.AddListener(() =>
        {
            showToolParticles();
            NecklaceUI.Instance.FinishTool2();
            tempPaint.gameObject.SetActive(false);
            Close();
        });
        Instance = this;
        // Defaults are figure 2 without the particle burst and diamond 1, which also clears the
        // canvas and places both painters for index 1.
        SetFigure(2, false);
        SetDiamondDecoration(1);
        // Slides the diamond choices to x = -521 over one second, starting after half a second.
        diamondGroup.DOAnchorPosX(-521, 1f).SetDelay(0.5f);

        StartCoroutine(ShowColor());
    }
    

    /// <summary>
    /// The colour panel appears one second after Start, and the paint panel and finger hint at
    /// three seconds.
    /// </summary>
    IEnumerator ShowColor()
    {
        yield return new WaitForSeconds(1);
     
        colorObj.SetActive(true);
        
        yield return new WaitForSeconds(2);
        
        paintObj.SetActive(true);
        finger.gameObject.SetActive(true);
        // The hint runs from the diamond's centre to a point 0.5 world units below it.
        finger.ShowTips(diamond.transform.position, diamond.transform.position + new Vector3(0, -0.5f, 0), 1.2f, -1);
    }

    /// <summary>
    /// Runs on every enable, and before Start on the first one, so each reopening shows
    /// NecklaceUI's current necklace and an empty canvas.
    /// </summary>
    private void OnEnable()
    {
        Decorate(2, false);
        SetNecklace();
        paint.ClearCanvas();
    }

    private void SetNecklace()
    {
        // For necklaceIndex 3 this loads Level1/bigNeclace/BigNecklace_3.png.
        string path = "Level1/bigNeclace/BigNecklace_" + NecklaceUI.Instance.necklaceIndex + ".png";
        ResManager.Instance.LoadSpriteFromStreamingAsset(path, (Sprite sp) =>
        {
            necklace.sprite = sp;
        }, new Vector2(0.5f, 0.5f));
    }

    /// <summary>
    /// Clears old paint, then loads five assets keyed by the same index and moves both painters to
    /// match that diamond.
    /// </summary>
    public void SetDiamondDecoration(int index)
    {
        paint.ClearCanvas();
        string path = string.Empty;
        path = "Level1/diamond/diamond_" + index + ".png";
        ResManager.Instance.LoadSpriteFromStreamingAsset(path, (Sprite sp) =>
        {
            diamond.sprite = sp;
        }, new Vector2(0.5f, 0.5f));

        
        path = "Level1/light/diamondLight_" + index + ".png";
        ResManager.Instance.LoadSpriteFromStreamingAsset(path, (Sprite sp) =>
        {
            lightSp.sprite = sp;
        }, new Vector2(0.5f, 0.5f));


        // Both painters receive the same mask texture, as they also share position and source
        // colour.
        path = "Level1/colormask/diamondmask_" + index + ".jpg";
        ResManager.Instance.LoadTexture2DFromStreamingAsset(path, (Texture2D tex) =>
        {
            paint.maskTexture = tex;
            tempPaint.maskTexture = tex;
        });

        path = "Level1/mask/diamondBG_" + index + ".png";
        ResManager.Instance.LoadTexture2DFromStreamingAsset(path, (Texture2D tex) =>
        {
            // mask is a shared Material reference, so every renderer using it sees the new
            // _MaskTex.
            mask.SetTexture("_MaskTex", tex);
        });

        path = "Level1/diamondlight/diamondLight_" + index + ".png";
        ResManager.Instance.LoadSpriteFromStreamingAsset(path, (Sprite sp) =>
        {
            diamondLight.sprite = sp;
        }, new Vector2(0.5f, 0.5f));

        SetPaintPosition(index);
    }

    /// <summary>
    /// With isClick false, as in Start, no toolshine burst is spawned; otherwise it appears when
    /// the sprite is assigned.
    /// </summary>
    public void SetFigure(int index, bool isClick = true)
    {
        string path = "Level1/figure/figure_" + index + ".png";
        ResManager.Instance.LoadSpriteFromStreamingAsset(path, (Sprite sp) =>
        {
            if (isClick)
            {
                ShowParticle(figure.gameObject.transform, figure.gameObject.transform.position);
            }
            figure.sprite = sp;
        }, new Vector2(0.5f, 0.5f));
    }

    public void Decorate(int index, bool isClick = true)
    {
        string path = "Level1/diamondDecorate/decorate_" + index + ".png";
        ResManager.Instance.LoadSpriteFromStreamingAsset(path, (Sprite sp) =>
        {
            if (isClick)
            {
                ShowParticle(decorate.gameObject.transform, decorate.gameObject.transform.position);
            }
            decorate.sprite = sp;
        }, new Vector2(0.5f, 0.5f));
    }

    protected void ShowParticle(Transform parent, Vector3 pos)
    {
        GameObject particle = Instantiate(Resources.Load<GameObject>("Particle/toolshine"));
        particle.transform.SetParent(parent);
        particle.transform.position = pos;
        particle.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
    }

    /// <summary>
    /// For index 4, both painters take Level1/color/colour_4.png as their source texture.
    /// </summary>
    public void SetColor(int index)
    {
        string path = "Level1/color/colour_" + index + ".png";
        ResManager.Instance.LoadTexture2DFromStreamingAsset(path, (Texture2D tex) =>
        {
            paint.sourceTexture = tex;
            tempPaint.sourceTexture = tex;
        });
    }

    private void SetPaintPosition(int index)
    {
        PaintPosition(index, paint_trans);
        PaintPosition(index, tempPaint_trans);
    }

    private void PaintPosition(int index, Transform paintTrans)
    {
        // Only x, y and scale change, and z is kept. Indices outside 1 to 8 leave the transform as
        // it was.
        float z = paintTrans.localPosition.z;
        switch (index)
        {
            case 1:
                paintTrans.localPosition = new Vector3(-0.04f, -0.72f, z);
                paintTrans.localScale = new Vector3(0.5f, 0.6f, 1f);
                break;
            case 2:
                paintTrans.localPosition = new Vector3(-0.02f, -0.5f, z);
                paintTrans.localScale = new Vector3(0.48f, 0.53f, 1f);
                break;
            case 3:
                paintTrans.localPosition = new Vector3(-0.08f, -0.3f, z);
                paintTrans.localScale = new Vector3(0.57f, 0.49f, 1f);
                break;
            case 4:
                paintTrans.localPosition = new Vector3(-0.05f, -0.35f, z);
                paintTrans.localScale = new Vector3(0.52f, 0.55f, 1f);
                break;
            case 5:
                paintTrans.localPosition = new Vector3(-0.048f, -0.09f, z);
                paintTrans.localScale = new Vector3(0.4f, 0.52f, 1f);
                break;
            case 6:
                paintTrans.localPosition = new Vector3(-0.06f, -0.478f, z);
                paintTrans.localScale = new Vector3(0.42f, 0.65f, 1f);
                break;
            case 7:
                paintTrans.localPosition = new Vector3(-0.03f, -0.56f, z);
                paintTrans.localScale = new Vector3(0.33f, 0.69f, 1f);
                break;
            case 8:
                paintTrans.localPosition = new Vector3(-0.05f, -0.57f, z);
                paintTrans.localScale = new Vector3(0.43f, 0.54f, 1f);
                break;
        }
    }

    /// <summary>
    /// Looks up necklacemodule by name, so it must exist in the scene. The clone sits at (0.93,
    /// 0.55) inside it at 0.2 scale.
    /// </summary>
    protected override void OnClosed()
    {
        GameObject module = GameObject.Find("necklacemodule");
        GameObject obj = Instantiate(objectClone, module.transform);
        obj.transform.localScale = new Vector3(0.2f, 0.2f, 1);
        obj.transform.localPosition = new Vector3(0.93f, 0.55f, 1);
        NecklaceUI.Instance.SetNecklaceObj(obj);
    }
}
