/*
 * Popup painting window with three modes. Color tints the background image from a 16-entry list.
 * BlusherColor draws mouse strokes through a RenderTexturePainter. Sticker spawns draggable
 * sticker images. SetType switches the mode and the visible panel, and palette toggles call
 * SetPaint, which reads the index according to the current mode. Ok reports the chosen background
 * colour to MusicRoomUI, places a copy of paintGameObj under the canvasPaint object and closes the
 * window. Delete opens a BackWindow and passes this window to it.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CanvasPaintWindow : PopWindow
{
    public RectTransform scrollContent;
    public GameObject color;
    public GameObject blushColor;
    public GameObject sticker;

    public Image bg;
    public GameObject stickerParent;
    public GameObject stickerItem;
    public GameObject paintGameObj;

    /// <summary>
    /// Current mode, written by SetType and read by SetPaint to decide what an index means.
    /// </summary>
    CanvasPaintType type;
    /// <summary>
    /// Both lists are filled in Start and are indexed from 1 by SetPaint, so index 1 is entry 0 and
    /// index 16 is entry 15; 0 or anything above 16 falls outside the list.
    /// </summary>
    List<Color> colours = new List<Color>();
    List<Color> blushColors = new List<Color>();

    public RenderTexturePainter painter;

    public Button Ok;
    public Button delete;

    /// <summary>
    /// 0 means no colour has been picked in that mode yet; Ok turns colorIndex 0 into white.
    /// </summary>
    int blushIndex;
    int colorIndex;

    /// <summary>
    /// Gates stroke drawing in Update; it becomes true only in blusher mode once a blush colour is
    /// chosen.
    /// </summary>
    public bool isCanDraw;

    /// <summary>
    /// Set in Start; palette and mode toggles reach the window only through this field.
    /// </summary>
    public static CanvasPaintWindow Instance;

    public override void Start()
    {
        base.Start();
        InitColor();
        InitBrushColor();
        Instance = this;
        blushIndex = 0;
        colorIndex = 0;
        type = CanvasPaintType.Color;
        Ok.onClick.AddListener(() =>
        {
            showToolParticles();
            // Example: colorIndex 3 sends colours[2], while 0 sends white, the same colour Reset
            // puts on the background.
            if (colorIndex != 0)
            {
                MusicRoomUI.Instance.FinishTool3(colours[colorIndex - 1]);
            }
            else
            {
                MusicRoomUI.Instance.FinishTool3(new Color(1,1,1));
            }

            // GameObject.Find needs an active object named canvasPaint in the scene; the copy is
            // shown at half scale at local position (0, -84).
            GameObject paintObj =Instantiate<GameObject>(paintGameObj,GameObject.Find("canvasPaint").transform);
            paintObj.transform.localScale = new Vector3(0.5f, 0.5f, 1);
            paintObj.transform.localPosition = new Vector3(0f, -84f, 1);
            Close();
        });
        delete.onClick.AddListener(() => {
            BackWindow win= Singleton<PopWindowMgr>.Instance.Open<BackWindow>("BackWindow", WindowAnimationType.ScaleFromCenter);
            win.SetBgAndClick(BackType.ClearCanvasPaint);
            win.SetCanvasPaint(this);
        });

        StartCoroutine(Back());

    }

    IEnumerator Back()
    {
        yield return new WaitForSeconds(0.5f);
        scrollContent.gameObject.SetActive(true);
        // The scroll content stays hidden for 0.5 s, then slides its x to 0 over one second while
        // keeping its current y.
        scrollContent.DOAnchorPos(new Vector2(0f, scrollContent.anchoredPosition.y), 1f);
    }

    public void SetType(CanvasPaintType type)
    {
        this.type = type;
        // Sticker dragging is turned off on every mode change and turned back on only for Sticker,
        // so stickers cannot be moved while colouring or drawing.
        SetStickerDragState(false);
        switch (type)
        {
            case CanvasPaintType.Color:
                isCanDraw = false;
                color.SetActive(true);
                blushColor.SetActive(false);
                sticker.SetActive(false);
                break;
            case CanvasPaintType.BlusherColor:
                // Entering blusher mode enables drawing only if a blush colour was picked before;
                // otherwise drawing waits for SetPaint.
                if (blushIndex != 0)
                {
                    isCanDraw = true;
                }
                color.SetActive(false);
                blushColor.SetActive(true);
                sticker.SetActive(false);
                break;
            case CanvasPaintType.Sticker:
                SetStickerDragState(true);
                isCanDraw = false;
                color.SetActive(false);
                blushColor.SetActive(false);
                sticker.SetActive(true);
                break;
        }
    }

    public void SetStickerDragState(bool state)
    {
        for (int i = 0; i < stickerParent.transform.childCount; i++)
        {
            // Assumes every child of stickerParent carries a SpriteDrag component.
            stickerParent.transform.GetChild(i).GetComponent<SpriteDrag>().enabled = state;
        }
    }

    public void SetPaint(int index)
    {
        type = type;
        switch (type)
        {
            case CanvasPaintType.Color:
                colorIndex = index;
                bg.color = colours[index - 1];
                break;
            case CanvasPaintType.BlusherColor:
                // Choosing a blush colour turns drawing on at once and sets the pen colour.
                isCanDraw = true;
                blushIndex = index;
                painter.penColor = blushColors[index - 1];
                break;
            case CanvasPaintType.Sticker:
                // In sticker mode the index selects which sticker file is loaded.
                SetSticker(index);
                break;
            default:
                break;
        }
    }

    public void SetSticker(int index)
    {
        // The clone is created immediately, but its sprite is set only later, when the loader's
        // callback runs. The sprite uses a centre pivot, and the path is built from the
        // canvasSticker prefix and the index.
        GameObject clone = Instantiate(stickerItem, stickerParent.transform);
        ResManager.Instance.LoadSpriteFromStreamingAsset(GameConfigs.GetStreamPath("Level6/canvasSticker/canvasSticker_", index), (Sprite obj) =>
        {
            clone.GetComponent<StickerSpriteDrag>().SetStickerImage(obj);
        }, new Vector2(0.5f, 0.5f));
    }

    private void Update()
    {
        // While the left button is held and drawing is enabled, the screen mouse position is sent
        // to the painter every frame; releasing the button ends the stroke, but only if drawing is
        // still enabled at that moment.
        if (Input.GetMouseButton(0) && isCanDraw)
        {
            painter.Drawing(Input.mousePosition, null, false);
        }

        if (Input.GetMouseButtonUp(0) && isCanDraw)
        {
            if(painter)
            painter.EndDraw();
        }
    }


    /// <summary>
    /// Entry order matters: SetPaint index n in Color mode maps to entry n-1.
    /// </summary>
    public void InitColor()
    {
        colours.Add(new Color(0.9254902f, 0.14509805f, 0.15294118f));
        colours.Add(new Color(0.9647059f, 0.14509805f, 0.69411767f));
        colours.Add(new Color(0.23921569f, 0.13725491f, 0.9843137f));
        colours.Add(new Color(0.3647059f, 0.90588236f, 0.20392157f));
        colours.Add(new Color(0.9764706f, 0.46666667f, 0.07058824f));
        colours.Add(new Color(1f, 0.9490196f, 0.07450981f));
        colours.Add(new Color(0.58431375f, 0.078431375f, 1f));
        colours.Add(new Color(0.078431375f, 0.6862745f, 1f));
        colours.Add(new Color(1f, 0.07058824f, 0.44705883f));
        colours.Add(new Color(1f, 0.69411767f, 0.09019608f));
        colours.Add(new Color(0.93333334f, 0.078431375f, 1f));
        colours.Add(new Color(0.15294118f, 0.8509804f, 0.9372549f));
        colours.Add(new Color(1f, 0.25882354f, 0.078431375f));
        colours.Add(new Color(0.64705884f, 1f, 0.08235294f));
        colours.Add(new Color(0.1254902f, 0.95686275f, 0.85490197f));
        colours.Add(new Color(0.08627451f, 0.44313726f, 1f));

    }

    /// <summary>
    /// Same 1-based mapping as the background colours, used for the blusher pen.
    /// </summary>
    public void InitBrushColor()
    {
        blushColors.Add(new Color(0.93333334f, 0.14901961f, 0.20392157f));
        blushColors.Add(new Color(0.27058825f, 0.3882353f, 0.8156863f));
        blushColors.Add(new Color(0.38431373f, 0.78039217f, 0.30588236f));
        blushColors.Add(new Color(0.7529412f, 0.30588236f, 0.8627451f));
        blushColors.Add(new Color(0.44313726f, 0.13725491f, 0.9411765f));
        blushColors.Add(new Color(1f, 0.8f, 0.08627451f));
        blushColors.Add(new Color(0.2784314f, 0.85490197f, 0.5254902f));
        blushColors.Add(new Color(1f, 0.16862746f, 0.6627451f));
        blushColors.Add(new Color(0.95686275f, 1f, 0.34509805f));
        blushColors.Add(new Color(0.22745098f, 0.6156863f, 0.99215686f));
        blushColors.Add(new Color(0.9411765f, 0.36078432f, 0.25490198f));
        blushColors.Add(new Color(0.9764706f, 0.39607844f, 0.972549f));
        blushColors.Add(new Color(1f, 0.4509804f, 0.8235294f));
        blushColors.Add(new Color(1f, 0.52156866f, 0.050980393f));
        blushColors.Add(new Color(0.19607843f, 0.8392157f, 0.93333334f));
        blushColors.Add(new Color(0.6156863f, 0.8627451f, 0.22352941f));
    }

    /// <summary>
    /// Restores a white background and clears the painted texture, then destroys every sticker
    /// child except the first one (index 0). Destroy takes effect only at the end of the frame, so
    /// childCount does not shrink while the loop runs.
    /// </summary>
    public void Reset()
    {
        bg.color = new Color(1, 1, 1);
        painter.ClearCanvas();
        for (int i = 1; i < stickerParent.transform.childCount; ++i)
        {
            Destroy(stickerParent.transform.GetChild(i).gameObject);
        }
    }
}
