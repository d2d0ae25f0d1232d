/*
 * A panel effect that drops in from 9 units above its current position and shrinks away. Awake
 * forces these settings before Start, so inspector values for them are ignored. With autoShow off,
 * the panel waits for a call to show or delayShow. An optional mask fades from transparent to half
 * opacity and back.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ViewEffect : UIEffect {
    public Image mask;
    // Use this for initialization
    void Awake () {
        autoShow = false;
        disAppearAffterEffect = false;
        appearDirection = AppearDirection.Up;
        targetType = TargetType.CURRENT;

        appearOffset = 9;
        tweenTime = 0.8f;
    }
    protected override void Start()
    {
        base.Start();
        if (mask != null) {
            Color maskColor = mask.color;
            maskColor.a = 0;
            mask.color = maskColor;
        }
    }

    public override void show()
    {

        if (mask != null) {
            mask.DOFade(0.5f,0.25f);
        }
        // targetPos is a world position, so the move is in world space.
        effectTarget.DOMove(targetPos, tweenTime).SetEase(Ease.OutBack).OnComplete(() =>
        {
            showEnd();
        });

    }

    public override void disAppear()
    {
        if (mask != null)
        {
            mask.DOFade(0, 0.25f);
        }
        effectTarget.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).OnComplete(() =>
        {
            disAppearEnd();
            // Destroys this component's object after raising OnDisAppearEnd, so listeners run
            // before the object is gone.
            Destroy(this.gameObject);
        });
    }

}
