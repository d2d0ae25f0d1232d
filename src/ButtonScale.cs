/*
 * Plays the button click sound and shakes this object's scale for half a second, then holds for
 * half a second.
 */
using DG.Tweening;
using UnityEngine;

public class ButtonScale : MonoBehaviour
{
    public void Click()
    {
        AudioManager.Instance.PlaySoundEffect("Sound/UI/button36");
        Sequence shake = DOTween.Sequence();
        shake.Append(transform.DOShakeScale(0.5f, 0.3f, 10, 90, true)).AppendInterval(0.5f);
    }
}
