/*
 * Slides a side tray onto and off the screen with DOTween and lays sprites onto it in evenly
 * spaced slots. Start works out the shown and hidden x positions from the renderer width and the
 * screen edge. ShowPlate clears old contents and plays a slide-in with a small overshoot, firing
 * OnShowEnd when it settles. HidePlate slides out and clears contents afterward. setSpriteInPlate
 * clones emptySprite into the next slot up to the capacity, and can drop it from above while
 * Update spins it.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Plate : MonoBehaviour {

    public  Transform emptySprite;              // 容器的自身精灵

    public  Transform spritesLayer;             // "Sprites Layer" 对象的transform

    public  PlateType plateType;          // 表示容器的类型，左右

    public enum PlateType
    {
        Left,
        Right
    }

    [Header("Call Functions")] // 给下面变量添加描述性标题，放在inspect面板
    [SerializeField]
    protected UnityEngine.Events.UnityEvent m_OnShow = new UnityEngine.Events.UnityEvent();

    [SerializeField]
    protected UnityEngine.Events.UnityEvent m_OnHide = new UnityEngine.Events.UnityEvent();


    public UnityEngine.Events.UnityEvent OnShowPlate
    {
        get { return m_OnShow; }
    }

    public UnityEngine.Events.UnityEvent OnHidePlate
    {
        get { return m_OnHide; }
    }

    public event Action OnShowEnd;

    bool m_isShowing;           // 盘子是否在显示

    bool m_isShowEnd;           // 盘子是否显示完成

    bool m_showSetSpriteEffect; // 摆放物品是否打开震动下落效果

    float plateWidth;           // 盘子宽度

    float desinationX;          // 盘子显示落下去的位置x值

    float hideX;                // 盘子隐藏的位置x值

    bool m_startRotate = false; // 方块是否旋转
    Transform m_currentSprite = null;

    int m_capacy = 1;           // 盘子放置物体的最大数量 上限

    public bool isShowing {
        get { return m_isShowing; }
    }

    public int capacy {
        set { m_capacy = value; }
    }

    public bool isShowEnd {
        get { return m_isShowEnd; }
    }

    public bool showSetSpriteEffect {
        set { m_showSetSpriteEffect = value; }
    }

    private event Action OnSetSpriteEnd;

    // Use this for initialization
    void Start () {
        SpriteRenderer rend = gameObject.GetComponent<SpriteRenderer>();
        // Width in world units from the renderer bounds. Start must run before showing or placing,
        // since every position depends on it.
        plateWidth = rend.bounds.size.x;

        if (plateType == PlateType.Left) {
            // Left tray: screen edge -5 and width 2 give shown -3 and hidden -7. A right tray uses
            // half the width when shown, so edge 5 gives shown 4 and hidden 7.
            desinationX = Native2dScreenUtil.GetScreenBottomLeft().x + plateWidth;
            hideX = Native2dScreenUtil.GetScreenBottomLeft().x - plateWidth;
        } else {
            desinationX = Native2dScreenUtil.GetScreenBottomRight().x - plateWidth / 2;
            hideX = Native2dScreenUtil.GetScreenBottomRight().x + plateWidth;
        }

	}
    
	// Update is called once per frame
	void Update () {
        // Spinning runs only while a dropped sprite is in flight.
        if(m_startRotate){
            RotateAlways();
        }
	}

    void RotateAlways() {
        if(m_currentSprite == null) {
            return;
        }
        // Turns m_rotateZ degrees every frame, with no time scaling, so the spin speed follows the
        // frame rate.
        m_currentSprite.Rotate(new Vector3(0f,0f,m_rotateZ));
    }

    int placeIndex = 1;         // 表示放置的索引
    float m_rotateZ = 30f;      // speed

    public BoxCollider2D col;

    public void ShowPlate() {
        // Repeated calls are ignored until HidePlate runs.
        if (m_isShowing) {
            return;
        }
        // 开启碰撞
        col.enabled = true;
        m_isShowing = true;
        m_isShowEnd = false;

        removePlateContents();
        // Stops a running hide slide without completing it, so its clearing callback is skipped.
        // The contents were already cleared just above.
        transform.DOKill(false);

        float offsetX = 0.4f;

        AudioManager.Instance.PlaySoundEffect("Sound/Common/getinbox");
        Sequence mySequence = DOTween.Sequence();
        // Moves in 0.5 s with OutCirc easing, overshoots by 0.4 in 0.2 s, then settles back in 0.1
        // s.
        mySequence.Append(transform.transform.DOMoveX(desinationX, 0.5f).SetEase(Ease.OutCirc))
            .Append(transform.DOMoveX(desinationX + offsetX, 0.2f)).Append(transform.DOMoveX(desinationX, 0.1f))
            .Play().OnComplete(() => {
              if(OnShowEnd != null) {
                  OnShowEnd();
              }
              // isShowEnd turns true only after the OnShowEnd handlers have run.
              m_isShowEnd = true;
        });

        // Fires as the slide starts, not when it ends.
        m_OnShow.Invoke();

    }

    public void HidePlate() {
        if (!m_isShowing) {
            return;
        }
        m_isShowing = false;
        AudioManager.Instance.PlaySoundEffect("Sound/Common/getinbox");
        // The contents stay visible during the 1 s slide-out and are destroyed once it completes.
        transform.DOMoveX(hideX, 1f).OnComplete(() =>
        {
            removePlateContents();
        });

        m_OnHide.Invoke();
    }

    void removePlateContents() {
        while (spritesLayer.childCount > 0)
        {
            // DestroyImmediate lowers childCount at once. With a deferred Destroy the count would
            // not change and this loop would never end.
            DestroyImmediate(spritesLayer.GetChild(0).gameObject);
        }

        // The next placement goes back to the first slot.
        placeIndex = 1;
    }


    public void setSpriteInPlate(Sprite placeSprite, Action setEnd)
    {
        // Slots are numbered from 1 up to the capacity; further calls only log.
        if (placeIndex <= m_capacy)
        {
            OnSetSpriteEnd = setEnd;
            // 把空白物体根据盘子平分放置位置
            float spaceX = plateWidth / (m_capacy + 1);
            // Example: width 3, capacity 2 and desinationX 4 give spaceX 1, slot 1 at x 3.5 and
            // slot 2 at x 4.5.
            float destinationX = desinationX - plateWidth / 2 + spaceX * placeIndex;
            Vector3 destination = new Vector3(destinationX, emptySprite.position.y, emptySprite.position.z);
            // 克隆空白物体并放置指定位置
            GameObject newObject = GameObject.Instantiate(emptySprite.gameObject, destination, emptySprite.rotation);
            // 克隆物体赋值精灵图
            SpriteRenderer sprite = newObject.GetComponent<SpriteRenderer>();
            // 如果精灵组件为空则返回
            if (sprite == null)
            {
                // Returning here skips setEnd and leaves placeIndex unchanged, and the clone stays
                // outside spritesLayer.
                return;
            }
            // 赋值所的精灵，把克隆的物体放置精灵图层下
            sprite.sprite = placeSprite;
            newObject.transform.SetParent(spritesLayer);
            if (m_showSetSpriteEffect)
            {
                // 开启方块旋转
                m_currentSprite = newObject.transform;
                m_startRotate = true;

                // 开启方块跳动下落效果 时使根据位置生成在盘子上面
                newObject.transform.position = new Vector3(destination.x, destination.y + 1.5f, destination.z);
                newObject.transform.DOMove(destination, 0.5f).OnComplete(() =>
                {
                    // 关闭方块旋转
                    m_startRotate = false;
                    newObject.transform.localEulerAngles = Vector3.zero;
                    m_currentSprite = null;

                    if (setEnd != null)
                    {
                        setEnd();
                    }
                });

            } else {

                // Without the drop effect, the callback runs immediately.
                if (OnSetSpriteEnd != null)
                {
                    OnSetSpriteEnd();
                }
            }

            // The slot advances only after a successful placement.
            placeIndex++;
        }
        else {
            Debug.Log("more than plate capacy--->");
        }

    }

	
}
