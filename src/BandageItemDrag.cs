/*
 * Drives a bandage that is stuck on, glows after a delay, and is then dragged onto a plate. Paste
 * starts the glow timer. Dragging hides the wound and shows the plate. Hovering over a collider
 * named "Plate" hands the sprite to the plate, and the plate's callback hides both objects and
 * calls TennnisUI.Instance.Tool3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BandageItemDrag : SpriteCollisionTriggerTool
{
    public BandageTool tool;

    public GameObject glow;

    public Plate plate;
    public Sprite sp;

    public GameObject wound;

    FingerTool finger;

    public BandageType type;

    public enum BandageType
    {
        Paste,
        Glow,
        Drag
    }
    protected override void Start()
    {
        base.Start();
    }


    public void Paste()
    {
        // The collider stays off during the three-second wait, so the bandage cannot be dragged
        // until Glow turns it back on.
        this.GetComponent<Collider2D>().enabled = false;
        type = BandageType.Paste;
        StartCoroutine(Glow());
       
    }

    IEnumerator Glow()
    {
        yield return new WaitForSeconds(3);
        type = BandageType.Glow;
        glow.SetActive(true);
        this.GetComponent<Collider2D>().enabled = true;
    }

    protected override void OnBeginDragAction(SpriteDrag drag)
    {
        base.OnBeginDragAction(drag);
        AudioManager.Instance.PlaySoundEffect("Sound/Common/tearup");
        
        glow.SetActive(false);
        plate.ShowPlate();
        wound.SetActive(false);
        tool.HideFinger();
    }

    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        base.OnToolHover(hoverObjs);
        if (hoverObjs.Length > 0)
        {
            foreach (Collider2D hoverObj in hoverObjs)
            {
                if (hoverObj.name == "Plate")
                {

                    type = BandageType.Drag;
                    this.GetComponent<Collider2D>().enabled = false;
                    // Turning off auto return keeps the hidden bandage from sliding back while the
                    // plate plays its set-sprite effect.
                    m_drag.releaseAutoBack = false;
                    this.GetComponent<SpriteRenderer>().enabled = false;
                    plate.showSetSpriteEffect = true;
                    plate.setSpriteInPlate(sp, onToPlate);

                }
            }
        }
    }


    void onToPlate()
    {
        plate.HidePlate();
        this.gameObject.SetActive(false);

        TennnisUI.Instance.Tool3();
    }
}
