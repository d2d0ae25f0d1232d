/*
 * Popup where the player picks a color, a figure and stickers; SetType switches panels and Paint
 * applies each pick. Color and figure choices are kept as 1-based indices, where 0 means nothing
 * was picked, and stickers are cloned as objects under the UI. The OK button sends the figure
 * index, the chosen or default color and the sticker parent to SchoolUI.FinishTool2, then closes
 * the window. Reset returns everything to its defaults.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PaintWindow : PopWindow
{
    public RectTransform scrollContent;
    public GameObject color;
    public GameObject figure;
    public GameObject sticker;
    public Image image;
    public Image figureImage;
    /// <summary>
    /// 0 means no color was picked; otherwise index n maps to colors[n - 1], so 1 picks the first
    /// entry.
    /// </summary>
    private int colorIndex;
    private int figureIndex;
    public Button ok;
    public Button delete;
    private PaintType type;
    public GameObject stickerParent;
    public GameObject stickerItem;
    private List<Color> colors = new List<Color>();
    public static PaintWindow Instance;
    public override void Start()
    {
        Instance = this;
        InitColor();

        colorIndex = 0;
        figureIndex = 0;
        figureImage.enabled = false;
        type = PaintType.Color;

        delete.onClick.AddListener(() =>
        {
            var window = Singleton<PopWindowMgr>.Instance.Open<BackWindow>("BackWindow", WindowAnimationType.ScaleFromCenter, null);
            window.SetBgAndClick(BackType.ClearPaint);
            window.SetPaintWindow(this);
        });

        ok.onClick.AddListener(() =>
        {
            // Disabling the Button component ignores further clicks, so FinishTool2 is not sent
            // twice from one window.
            ok.enabled = false;
            if (colorIndex!= 0)
            {
                SchoolUI.Instance.FinishTool2(figureIndex, colors[colorIndex-1], stickerParent);
            }
            else
            {
                // With no color picked, the fixed default color is sent, the same one
                // SchoolUI.Start uses for its initial paint color.
                SchoolUI.Instance.FinishTool2(figureIndex, new Color(8f / 255, 205f / 255, 116f / 255), stickerParent);
            }
            Close();
            showToolParticles();
            
            
        });

        StartCoroutine(Back());
    }


    IEnumerator Back()
    {
        // After half a second the scroll list is shown and slides its x anchor to 0 over one
        // second, keeping its current y.
        yield return new WaitForSeconds(0.5f);
        scrollContent.gameObject.SetActive(true);
        scrollContent.DOAnchorPos(new Vector2(0,scrollContent.anchoredPosition.y),1);
    }

    public void SetType(PaintType type)
    {
        this.type = type;
        switch (type)
        {
            case PaintType.Color:
                color.SetActive(true);
                figure.SetActive(false);
                sticker.SetActive(false);
                break;
            case PaintType.Figure:
                color.SetActive(false);
                figure.SetActive(true);
                sticker.SetActive(false);
                break;
            case PaintType.Sticker:
                color.SetActive(false);
                figure.SetActive(false);
                sticker.SetActive(true);
                break;
        }
    }


    public void Paint(int index)
    {
        // What index means depends on the panel last chosen with SetType: a color slot, a figure
        // file number or a sticker file number.
        switch (type)
        {
            case PaintType.Color:
                colorIndex = index;
                image.color = colors[index - 1];
                break;
            case PaintType.Figure:
                figureIndex = index;
                string path = GameConfigs.GetStreamPath("Level4/figure/figure_", index);
                // The figure loads asynchronously; figureIndex is updated at once, but the image
                // only appears when the sprite arrives.
                ResManager.Instance.LoadSpriteFromStreamingAsset(path, obj => {
                    figureImage.sprite = obj;
                    figureImage.enabled = true;
                }, new Vector2(0.5f, 0.5f));
                break;
            case PaintType.Sticker:
                SetSticker(index);
                break;
        }
    }

    public void SetSticker(int index)
    {
        // Each call clones the template item beside it, so repeated picks add more stickers rather
        // than replacing one.
        var item = Instantiate(stickerItem, stickerItem.transform.parent);

        ResManager.Instance.LoadSpriteFromStreamingAsset(GameConfigs.GetStreamPath("Level4/sticker/sticker_", index), obj => {
            item.GetComponent<StickerItem>().SetStickerImage(obj);
        }, new Vector2(0.5f, 0.5f));
    }

    /// <summary>
    /// Fills the palette in display order, and Paint and the OK handler reach entry n through
    /// colors[n - 1]. It is called from Start, so the list then holds sixteen entries.
    /// </summary>
    public void InitColor()
    {
        colors.Add(new Color(11f / 255, 194f / 255, 220f / 255));
        colors.Add(new Color(16f / 255, 144f / 255, 222f / 255));
        colors.Add(new Color(175f / 255, 74f / 255, 163f / 255));
        colors.Add(new Color(197f / 255, 79f / 255, 197f / 255));
        colors.Add(new Color(203f / 255, 73f / 255, 144f / 255));
        colors.Add(new Color(203f / 255, 76f / 255, 73f / 255));
        colors.Add(new Color(202f / 255, 112f / 255, 73f / 255));
        colors.Add(new Color(209f / 255, 183f / 255, 66f / 255));
        colors.Add(new Color(137f / 255, 208f / 255, 65f / 255));
        colors.Add(new Color(10f / 255, 215f / 255, 140f / 255));
        colors.Add(new Color(189f / 255, 210f / 255, 66f / 255));
        colors.Add(new Color(115f / 255, 78f / 255, 214f / 255));
        colors.Add(new Color(211f / 255, 9f / 255, 98f / 255));
        colors.Add(new Color(205f / 255, 215f / 255, 10f / 255));
        colors.Add(new Color(10f / 255, 61f / 255, 214f / 255));
        colors.Add(new Color(209f / 255, 117f / 255, 9f / 255));
    }

    public void Reset()
    {
        colorIndex = 0;
        figureIndex = 0;
        figureImage.enabled = false;
        image.color = new Color(8f / 255, 206f / 255, 115f / 255);
        // The loop starts at 1, keeping the first child of stickerParent and destroying every
        // child after it.
        for (int i = 1;i < stickerParent.transform.childCount;i++)
        {
            Destroy(stickerParent.transform.GetChild(i).gameObject);
        }
    }
}
