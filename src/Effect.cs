/*
 * Base component for show and disappear effects. Subclasses override show and disAppear and call
 * showEnd or disAppearEnd to raise OnShowEnd or OnDisAppearEnd. delayShow and delayDisAppear
 * either run the effect at once or wait in a coroutine first. While enabled, each instance listens
 * for a shared Messenger event, so one call to the static DisAppearUI makes every enabled instance
 * with showDisAppearEffect set start its own delayed disappear.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

 public class Effect : MonoBehaviour {
    public Transform effectTarget;
    public float delay;
    public bool autoShow = true;


    public bool showDisAppearEffect = true;//显示消失特效
    public float disappearDelay;

    public const string EVENT_UI_DISAPPEAR_EFFECT = "event_ui_disappear_effect";//所有UI界面消失

    protected virtual void OnEnable()
    {
        Messenger.AddListener(EVENT_UI_DISAPPEAR_EFFECT, OnDisAppear);
    }
    protected virtual void OnDisable()
    {
        Messenger.RemoveListener(EVENT_UI_DISAPPEAR_EFFECT, OnDisAppear);
    }
    public static void DisAppearUI() {
        Messenger.DispatchEvent(EVENT_UI_DISAPPEAR_EFFECT);
    }
    void OnDisAppear() {
        if (!showDisAppearEffect) return;
        delayDisAppear(disappearDelay);
    }
   

    protected virtual void Start()
    {

    }

    public virtual void show() {

    }

    /// <summary>
    /// Times of 0.01 seconds or less call show in the same call with no coroutine, so a zero delay
    /// shows at once.
    /// </summary>
    public void delayShow(float time) {
        if (time > 0.01f)
        {
            StartCoroutine(doDelayShow(time));
        }
        else {
            show();
        }
    }
    IEnumerator doDelayShow(float time) {
        yield return new WaitForSeconds(time);
        show();
    }

   
    public virtual void disAppear()
    {
       
    }
    public void delayDisAppear(float time) {
        if (time > 0.01f)
        {
            StartCoroutine(doDelayDisAppear(time));
        }
        else
        {
            disAppear();
        }
    }
    IEnumerator doDelayDisAppear(float time) {
        yield return new WaitForSeconds(time);
        disAppear();
    }

    public event System.Action OnShowEnd;
    protected void showEnd() {
        if (OnShowEnd != null) {
            OnShowEnd();
        }
    }

    public event System.Action OnDisAppearEnd;
    protected void disAppearEnd()
    {
        if (OnDisAppearEnd != null){
            OnDisAppearEnd();
        }
    }
}
