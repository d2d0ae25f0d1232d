/*
 * Shows a popup with five tool icons, each with a done marker. SetIcon fills them from two
 * parallel lists, and the close button closes the window.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TaskWindow : PopWindow {
    public Button close;
    public Image tool1;
    public Image tool2;
    public Image tool3;
    public Image tool4;
    public Image tool5;
    public GameObject done1;
    public GameObject done2;
    public GameObject done3;
    public GameObject done4;
    public GameObject done5;

    public override void Start() {
        base.Start();
        close.onClick.AddListener(() => {
            Close();
        });
    }

    /// <summary>
    /// Both lists must hold at least five entries, read by position, and any extra entries are
    /// ignored. Entry i sets the sprite of tool i+1 through SpriteManager and sets whether its done
    /// marker is visible.
    /// </summary>
    public void SetIcon(List<string> name, List<bool> done) {
        tool1.sprite = SpriteManager.GetSprite(name[0]);
        tool2.sprite = SpriteManager.GetSprite(name[1]);
        tool3.sprite = SpriteManager.GetSprite(name[2]);
        tool4.sprite = SpriteManager.GetSprite(name[3]);
        tool5.sprite = SpriteManager.GetSprite(name[4]);
        done1.SetActive(done[0]);
        done2.SetActive(done[1]);
        done3.SetActive(done[2]);
        done4.SetActive(done[3]);
        done5.SetActive(done[4]);
    }
}
