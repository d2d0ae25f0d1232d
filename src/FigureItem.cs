/*
 * Selectable icon on the wheel: it either sets a figure or applies a decoration, and it scales up
 * while selected.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class FigureItem : MonoBehaviour
{
    public enum FigureType
    {
        Figure,
        Decration,
    }

    public Toggle toggle;
    public int index;
    private Image image;
    public LockIcon lock_icon;
    private bool isSelected;
    public FigureType type;

    /// <summary>
    /// Null until Start has run, since the image is fetched there.
    /// </summary>
    public Image GetImage
    {
        get { return image; }
    }

    /// <summary>
    /// Read from the toggle in Start; after that it only changes through this setter, not through
    /// Selected.
    /// </summary>
    public bool SelectState {
        get { return isSelected; }
        set { isSelected = value; }
    }
    // Use this for initialization
    void Start()
    {
        isSelected = toggle.isOn;
        image = GetComponent<Image>();
        toggle.onValueChanged.AddListener((bool isOn) => {
            if (lock_icon) {
                // An assigned lock icon that is still locked makes the change do nothing: no
                // sound, no scaling and no selection.
                if (!UnlockManager.instance.GetSideIconUnlockStatus(lock_icon)){
                    return;
                }
            }
            Selected(isOn);
        });
    }

    public void Selected(bool isOn)
    {
        if (isOn)
        {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/shiny");

            if (type == FigureType.Decration)
            {
                // Decorations keep a negative x scale, so they stay mirrored both when selected
                // and when not.
                transform.localScale = new Vector3(-1.5f, 1.5f, 1f);
                NecklaceDecorationUI.Instance.Decorate(index);
            }
            else
            {
                transform.localScale = new Vector3(1.15f, 1.15f, 1f);
                NecklaceDecorationUI.Instance.SetFigure(index);
            }
        }
        else
        {
            if (type == FigureType.Decration)
            {
                transform.localScale = new Vector3(-1f, 1f, 1f);
            } else {
                transform.localScale = new Vector3(1f, 1f, 1f);
            }
        }
    }
}
