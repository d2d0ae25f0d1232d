/*
 * Stitching tool for the volleyball popup. On hover it plays the stitching sound and animation,
 * fades crack1 out over 2.5 s and fades crack2 in over 2.2 s. When crack2's fade completes it
 * stops the animation, hides itself, shows the pump and calls win.StartAddGas. Completion is tied
 * to the shorter crack2 fade, so crack1 is still fading for about 0.3 s after the pump appears.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class NeedleTool : CollisionTriggerTool
{
    public Animator anim;
    public Image crack1;
    public Image crack2;
    public GameObject pump;
    public VolleyBallWindow win;

    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        base.OnToolHover(hoverObjs);
        if (hoverObjs.Length > 0)
        {
            AudioManager.Instance.PlaySoundEffect("Sound/Common/stitching");
            anim.enabled = true;
            crack1.DOFade(0f, 2.5f);
            crack2.DOFade(1, 2.2f).OnComplete(() =>
            {
                anim.enabled = false;
                gameObject.SetActive(false);
                pump.SetActive(true);
                win.StartAddGas();
            });
        }
    }
}
