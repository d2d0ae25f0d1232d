/*
 * Base popup window that animates its content in and out. Open remembers the animation type and
 * the onPostClose action, runs onPreOpen, and for ScaleFromCenter grows the content from zero over
 * 0.5 s. Close with no arguments replays that type in reverse: it fades the background, shrinks
 * the content and destroys the object. Subclasses hook into OnOpened and OnClosed.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PopWindow : MonoBehaviour
{
    public Image m_FullScreenBg;
    public RectTransform m_WindowContent;
    public RectTransform rectTransform;
    bool isFirst;

    WindowAnimationType m_HowYouCome;
    Action m_WhatDoenBeforeClose;


    public virtual void Start()
    {
        // PopWindowMgr uses rectTransform right after instantiation, before Start runs, so the
        // reference must already be set on the prefab. This fallback only helps later use.
        if (rectTransform == null)
        {
            rectTransform = GetComponent<RectTransform>();
        }
        isFirst = true;
    }

    public void Close(WindowAnimationType animType, Action onPreClose = null, Action onPostClose = null)
    {
        switch (animType)
        {
            // None does nothing here: no callbacks run and the object is not destroyed.
            case WindowAnimationType.None:
                break;
            case WindowAnimationType.ScaleFromCenter:
                // The onPostClose stored by Open runs as closing begins, before the animation.
                if (m_WhatDoenBeforeClose != null)
                {
                    m_WhatDoenBeforeClose();
                }
                m_FullScreenBg.DOFade(0f, 0.5f);
                AudioManager.Instance.PlaySoundEffect("Sound/UI/pop_up_close");
                m_WindowContent.DOScale(Vector2.zero, 0.5f).OnComplete(() =>
                {
                    if (onPreClose != null)
                    {
                        onPreClose();
                    }
                    // Destroy takes effect at the end of the frame, so onPostClose and OnClosed
                    // still run on this object.
                    Destroy(gameObject);
                    if (onPostClose != null)
                    {
                        onPostClose();
                    }
                    OnClosed();
                });
                break;
        }
    }

    public void Close()
    {
        // Reuses the type given to Open, so a window opened with None also closes with None.
        Close(m_HowYouCome);
    }

    protected void showToolParticles() {
        // Loads the particle prefab from Resources and places it under the root Canvas, keeping
        // its local layout.
        GameObject prefab = Instantiate(Resources.Load("Particle/1toolstar")) as GameObject;
        prefab.transform.SetParent(GameObject.Find("/Canvas").transform, false);
        AudioManager.Instance.PlaySoundEffect("Sound/UI/shiny");

    }



    public void Open(WindowAnimationType animType, Action onPreOpen = null, Action onPostOpen = null, Action onPostClose = null)
    {
        m_HowYouCome = animType;
        m_WhatDoenBeforeClose = onPostClose;

        if (onPreOpen != null)
        {
            onPreOpen();
        }

        switch (animType)
        {
            case WindowAnimationType.None:
                break;
            case WindowAnimationType.ScaleFromCenter:
                // Content starts at zero scale, and OnOpened runs before the grow begins.
                m_WindowContent.localScale = Vector3.zero;
                OnOpened();
                AudioManager.Instance.PlaySoundEffect("Sound/UI/pop_up_open");
                m_WindowContent.DOScale(Vector2.one, 0.5f).OnComplete(() =>
                {
                    if (onPostOpen != null)
                    {
                        onPostOpen();
                    }
                });
                break;
        }
    }

    protected virtual void OnOpened()
    {
    }

    protected virtual void OnClosed()
    {
    }

    private void KeepRatio()
    {

        Vector2 size = m_WindowContent.sizeDelta;
        RectTransform rec = transform.parent.transform as RectTransform;
        // Width is 65% of the parent and height keeps the aspect ratio. Example: content 400x200
        // in a parent 1000 wide becomes 650x325.
        float width = 0.65f * rec.rect.width;
        float height = size.y / size.x * width;
        m_WindowContent.sizeDelta = new Vector2(width, height);

    }
}
