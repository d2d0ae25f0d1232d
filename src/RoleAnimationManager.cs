/*
 * Drives a Spine character on track 0. It loops stand_by from the start, and its coroutines play a
 * one-shot sad or happy clip, wait, then go back to looping stand_by. Sad and Happy must be run
 * with StartCoroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public class RoleAnimationManager : MonoBehaviour {
    SkeletonAnimation m_skeletonAnimation;
	// Use this for initialization
	void Start () {
        m_skeletonAnimation = GetComponent<SkeletonAnimation>();
        m_skeletonAnimation.state.SetAnimation(0, "stand_by", true);
    }

    public IEnumerator Sad() {
        m_skeletonAnimation.state.SetAnimation(0, "sad", false);
        // Waits a fixed second whatever the clip length; Happy waits two.
        yield return new WaitForSeconds(1);
        m_skeletonAnimation.state.SetAnimation(0, "stand_by", true);
    }

    public IEnumerator Happy()
    {
        m_skeletonAnimation.state.SetAnimation(0, "happy", false);
        yield return new WaitForSeconds(2);
        m_skeletonAnimation.state.SetAnimation(0, "stand_by", true);
    }
}
