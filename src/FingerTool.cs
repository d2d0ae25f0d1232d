using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The hint hand: slides between two points or pulses on one, in world positions.
/// </summary>
public class FingerTool : MonoBehaviour
{
    /// <summary>
    /// Makes a hand on top of the pop-ups (the last child of the Canvas when there is one).
    /// </summary>
    public static FingerTool Create()
    {
        GameObject go = new GameObject("FingerTool");
        go.AddComponent<Image>();
        GameObject canvas = GameObject.Find("Canvas");
        if (canvas) {
            go.transform.SetParent(canvas.transform, false);
            go.transform.SetAsLastSibling();
        }
        return go.AddComponent<FingerTool>();
    }

    public void ShowTips(Vector3 from, Vector3 to, float duration, int loops = -1)
    {
        transform.DOKill();
        transform.localScale = Vector3.one;
        transform.position = from;
        transform.DOMove(to, duration).SetLoops(loops);
    }

    public void ShowScale(Vector3 pos, Vector3 fromScale, Vector3 toScale, float duration = 0.5f, int loops = -1)
    {
        transform.DOKill();
        transform.position = pos;
        transform.localScale = fromScale;
        transform.DOScale(toScale, duration).SetLoops(loops, LoopType.Yoyo);
    }
}
