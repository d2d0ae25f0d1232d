/*
 * When the dragged camera tool touches any target, it snaps back, drops its hints and plays the
 * boy's selfie clip once. When that clip completes, the Selfie popup opens with SetBg, the boy
 * returns to a looping standby and a voice line plays.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
public class PhotoTool : CollisionTriggerTool
{
    public SkeletonAnimation skelte;
    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        base.OnToolHover(hoverObjs);
        if (hoverObjs.Length > 0)
        {
            m_drag.BackPosition();
            removeIndicators();
            AudioManager.Instance.PlaySoundEffect("Sound/Common/camera4", 1f, 1f);
            skelte.AnimationState.SetAnimation(0, "lv4_boy_selfie", false).Complete += delegate (TrackEntry trackEntry)
            {
                SelfieWindow pw = Singleton<PopWindowMgr>.Instance.Open<SelfieWindow>("Selfie");
                pw.SetBg();
                skelte.AnimationState.SetAnimation(0, "lv4_boy_standby", true);
                AudioManager.Instance.PlaySoundEffect("Sound/Level4/contact-Mike");
            };
        }
    }
}
