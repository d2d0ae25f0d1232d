/*
 * Slides a panel vertically to posY one and a half seconds after it is enabled. On disable it
 * stops the tween and snaps the panel back to orignY.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SecondToolSlide : MonoBehaviour {

    public RectTransform group;
    public float posY;
    public float orignY;

	void Start () {
		
	}
	
    void OnEnable() {
        group.DOAnchorPosY(posY, 1.0f, false).SetDelay(1.5f);
    }

    void OnDisable() {
        group.DOKill();
        group.anchoredPosition = new Vector2(group.anchoredPosition.x, orignY);
    }
}
