/*
 * Pumping step of the volleyball popup. StartAddGas hides the crack and shows a pulsing finger
 * over the pump button. Each press disables the button, counts the press and runs a three-part
 * pump tween. The tween then starts AnimEnd, which shows the next ball sprite and re-enables the
 * button. On the third press, AnimEnd instead shows particles, waits 0.8 s, reports FinishTool4 to
 * TennnisUI and closes the window.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VolleyBallWindow : PopWindow
{
    public Image ball;
    /// <summary>
    /// Indexed by addCount - 1, so it needs at least three sprites for the three presses.
    /// </summary>
    public List<Sprite> ballSp;

    public GameObject crack;

    FingerTool finger;

    int addCount;

    public Button close;
    public Button pumpBtn;

    public override void Start()
    {
        base.Start();
        close.onClick.AddListener(() =>
        {
            if (finger != null)
            {
                finger.gameObject.SetActive(false);
            }
            Close();
        });
        pumpBtn.onClick.AddListener(() => {
            if (finger != null)
            {
                finger.gameObject.SetActive(false);
            }
            // The button stays disabled for the whole tween so presses cannot stack; AnimEnd
            // re-enables it.
            pumpBtn.enabled = false;
            addCount++;
            PumpAnim();
        });

    }

    public void StartAddGas()
    {
        crack.SetActive(false);
        if (finger == null)
        {
            finger = FingerTool.Create();
        }
        finger.gameObject.SetActive(true);
        // The finger is offset above and to the right of the pump button and scales between 1 and
        // 1.2.
        finger.ShowScale(pumpBtn.transform.position + new Vector3(0.5f, 0.8f, 0f), new Vector3(1, 1, 1), new Vector3(1.2f, 1.2f, 1), 0.5f, 100);
    }

    IEnumerator AnimEnd()
    {
        // Example: the first press shows ballSp[0], and the third shows ballSp[2] and finishes the
        // step.
        ball.sprite = ballSp[addCount-1];
        if (addCount >= 3)
        {
            showToolParticles();
            yield return new WaitForSeconds(0.8f);
            TennnisUI.Instance.FinishTool4();
            Close();
        }
        else
        {
            pumpBtn.enabled = true;
        }
    }

    private void PumpAnim()
    {
        RectTransform rt = pumpBtn.gameObject.GetComponent<RectTransform>();

        AudioManager.Instance.PlaySoundEffect("Sound/Common/pump air",1f,0.5f);

        Sequence se = DOTween.Sequence();
        // The button moves to y 17.3 in 0.5 s, down to -43.6 in 1 s, and settles at -14 in 0.5 s,
        // two seconds in total before AnimEnd starts.
        se.Append(rt.DOAnchorPosY(17.3f, 0.5f)).Append(rt.DOAnchorPosY(-43.6f, 1f)).Append(rt.DOAnchorPosY(-14f, 0.5f)).OnComplete(delegate
        {
            StartCoroutine(AnimEnd());
        });
    }
}
