/*
 * Plays a click sound and shakes the button's scale for 0.5 s, followed by a 0.5 s interval.
 */
using UnityEngine;
using DG.Tweening;
public class LevelButton : MonoBehaviour
{

    public void Click()
    {
        AudioManager.Instance.PlaySoundEffect("Sound/Common/levelbutton");
        DG.Tweening.Sequence seq = DOTween.Sequence();
        seq.Append(transform.DOShakeScale(0.5f, 0.3f, 10, 90f, true)).AppendInterval(0.5f);
    }
}
