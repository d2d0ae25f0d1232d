using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The level's tool tray; its tools are its children. It waits off screen until popTools.
/// </summary>
public class ToolsPlate : MonoBehaviour
{
    // How far off screen the tray waits, along x.
    public float hideOffset = -1000f;

    public event Action OnPopTools;

    float m_showX;
    bool m_inited;

    void Start()
    {
        init();
    }

    void init()
    {
        if (m_inited) {
            return;
        }
        m_inited = true;
        m_showX = transform.localPosition.x;
        transform.localPosition += new Vector3(hideOffset, 0, 0);
    }

    /// <summary>
    /// Slides the tray in; OnPopTools is raised when the slide is over, never inside this call.
    /// </summary>
    public void popTools()
    {
        init();
        transform.DOKill();
        transform.DOLocalMoveX(m_showX, 1f).SetEase(Ease.OutBack).OnComplete(delegate {
            if (OnPopTools != null) {
                OnPopTools();
            }
        });
        AudioManager.Instance.PlaySoundEffect(SoundConfigs.Sound_ToolPlate);
    }

    public void hideTools(float delay = 0f)
    {
        init();
        transform.DOKill();
        transform.DOLocalMoveX(m_showX + hideOffset, 1f).SetDelay(delay);
        AudioManager.Instance.PlaySoundEffect(SoundConfigs.Sound_ToolPlate, 1f, delay);
    }
}
