/*
 * Slides a side panel of sub-tools on and off screen along X and manages the prefabs shown in it.
 * loadSecondTools adds a child from Resources and ShowSecondTool reactivates children by name.
 * popTools and hideTools animate the panel and raise an event when each slide finishes.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class SecondTools : MonoBehaviour
{
    private RectTransform rectransform;

    public float pos = 390f;

    public event Action OnPopTools;

    public event Action OnHideTools;

	// Use this for initialization
	void Start ()
    {
        // Starts 1000 units to the left, the same off-screen X that hideTools returns to. popTools
        // needs Start to have run first so that rectransform is set.
        this.transform.localPosition += new Vector3(-1000,0,0);
        rectransform = GetComponent<RectTransform>();
    }

    //弹出二级框
	public void popTools() {
        rectransform.DOAnchorPosX(this.pos, 1f).SetEase(Ease.OutBack).SetDelay(1f).OnComplete(delegate {
            if (OnPopTools != null) {
                OnPopTools();
            }
        });
        AudioManager.Instance.PlaySoundEffect("Sound/Common/RopeSwing",1.5f, 1.2f);
    }

    //隐藏二级框
    public void hideTools(float delay, bool isDestroy = true)
    {
        rectransform.DOAnchorPosX(-1000, 1f).SetDelay(delay).OnComplete(delegate {
            // With isDestroy, only the first child is removed, and only when there are children.
            // Otherwise every child is just hidden and kept for ShowSecondTool.
            if (transform.childCount > 0 && isDestroy) {
                DestroyImmediate(transform.GetChild(0).gameObject);
            } else {

                for (int i = 0; i < this.transform.childCount; i++)
                {
                    this.transform.GetChild(i).gameObject.SetActive(false);
                }

            }

            if (OnHideTools != null) {
                OnHideTools();
            }
        });
        AudioManager.Instance.PlaySoundEffect("Sound/Common/RopeSwing",1.5f, delay);
    }
	
    public Transform loadSecondTools(string url) {
        Transform tools =(Transform)Resources.Load(url,typeof(Transform));
        Transform child = Instantiate(tools);
        // worldPositionStays false keeps the prefab's own local layout under this panel.
        child.SetParent(this.transform, false);
        return child;
    }

    public void ShowSecondTool(string name) {
        for (int i = 0; i < this.transform.childCount; i++) {
            // Instantiated children are named with a "(Clone)" suffix, so the name passed in must
            // include it unless the child was renamed. Every child with that name is activated.
            if (this.transform.GetChild(i).name == name) {
                this.transform.GetChild(i).gameObject.SetActive(true);
            }
        }
    }
}
