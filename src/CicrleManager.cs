/*
 * Drives a six-slot selection wheel. A vertical swipe that starts inside box turns the wheel 60
 * degrees with a DOTween tween, moves the selected slot and switches that slot's toggle on. At
 * certain item indices the swipe also rewrites the index and sprite of three other slots from
 * figureIcon, through SetIconPre or SetIconNext.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CicrleManager : MonoBehaviour {

    public enum CircleType
    {
        Left,
        Right,
    }

    public enum TouchDir
    {
        None,
        Up,
        Down,
    }

    public CircleType type;
    public List<Sprite> figureIcon = new List<Sprite>();
    public List<FigureItem> figureItem = new List<FigureItem>();
    private bool isRotate = false;
    public BoxCollider2D box;
    private Vector3 DownPos;
    private Vector3 upPos;
    private TouchDir dir;
    /// <summary>
    /// Target angle accumulated across swipes, changed by 60 on z per swipe, so six swipes in one
    /// direction make a full turn.
    /// </summary>
    private Vector3 rotate;
    private int curSelectIndex;
    private bool isDown;

    void Start ()
    {
        isDown = false;
        DownPos = Vector3.one;
        curSelectIndex = 1;
        figureItem[curSelectIndex].toggle.isOn = true;
        rotate = Vector3.zero;
    }
	

	void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            var wp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            var touchPos = new Vector2(wp.x, wp.y);
            // Only presses landing on the collider arm a swipe; the hit test is in world space,
            // while DownPos keeps screen pixels for GetTouchDir.
            if (box.OverlapPoint(touchPos))
            {
                DownPos = Input.mousePosition;
                isDown = true;
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            if (isDown)
            {
                dir = GetTouchDir(Input.mousePosition);
                // A tap (None) neither turns the wheel nor reloads its icons.
                isRotate = dir != TouchDir.None;
                isDown = false;
            }
        }

        if (isRotate)
        {
            isRotate = false;
            if(dir == TouchDir.Down)
            {
                AudioManager.Instance.PlaySoundEffect("Sound/Common/gears");
                rotate += new Vector3(0, 0, type == CircleType.Left ? -60 : 60);
                // The selected slot wraps over 0 to 5, so figureItem needs at least six entries.
                curSelectIndex--;
                if (curSelectIndex < 0)
                    curSelectIndex = 5;
                figureItem[curSelectIndex].toggle.isOn = true;
                figureItem[curSelectIndex].SelectState = true;
            }
            if (dir == TouchDir.Up)
            {
                AudioManager.Instance.PlaySoundEffect("Sound/Common/gears");
                rotate += new Vector3(0, 0, type == CircleType.Left ? 60 : -60);
                curSelectIndex++;
                if (curSelectIndex > 5)
                    curSelectIndex = 0;
                figureItem[curSelectIndex].toggle.isOn = true;
                figureItem[curSelectIndex].SelectState = true;
            }
            Debug.Log("CurSelectIndex" + curSelectIndex);
            Debug.Log("Index  " + figureItem[curSelectIndex].index);

            // Reaching item index 2 or 8 reloads slots 3 to 5, and index 5 or 11 reloads slots 0
            // to 2, giving the other half of the wheel a new group of three icons.
            if (figureItem[curSelectIndex].index == 2 || figureItem[curSelectIndex].index == 8) {
                SetIconNext();
            }
            if (figureItem[curSelectIndex].index == 5 || figureItem[curSelectIndex].index == 11) {
                SetIconPre();
            }

            // A full turn folds back to 0; with RotateMode.Fast the tween takes the short way, so
            // going from 300 to 0 still turns 60 degrees.
            if(rotate.z==-360 || rotate.z == 360)
            {
                rotate.z = 0;
            }
            transform.DOLocalRotate(rotate, 1f, RotateMode.Fast);
        }

	}

    // 逆向  前面三个替换icon
    public void SetIconPre()
    {
        // Steps six places around a cycle of twelve and fills three consecutive indices, each
        // shown with figureIcon[index - 1]; for example slot 0 at 7 gives 13 % 12 = 1, so the
        // slots get 1, 2, 3.
        int index = (figureItem[0].index + 6) % 12;
        figureItem[0].index = index;
        figureItem[0].GetImage.sprite = figureIcon[index - 1];
        figureItem[1].index = index + 1;
        figureItem[1].GetImage.sprite = figureIcon[index];
        figureItem[2].index = index + 2;
        figureItem[2].GetImage.sprite = figureIcon[index + 1];
    }

    // 正向 后面三个替换Icon
    public void SetIconNext()
    {
        // For example slot 3 at 4 becomes 10, so slots 3 to 5 get 10, 11, 12 with sprites 9, 10,
        // 11.
        int index = (figureItem[3].index + 6) % 12;
        figureItem[3].index = index;
        figureItem[3].GetImage.sprite = figureIcon[index - 1];
        figureItem[4].index = index + 1;
        figureItem[4].GetImage.sprite = figureIcon[index];
        figureItem[5].index = index + 2;
        figureItem[5].GetImage.sprite = figureIcon[index + 1];
    }

    private void DebugPosition(Transform pos,int index)
    {
        Debug.Log(" Item " + index + " PosX " + pos.position.x + " Pos Y" + pos.position.y);
    }

    private TouchDir GetTouchDir(Vector3 mouseUp)
    {
        // The offset is in screen pixels, and more than 3 either way counts as a swipe; a press at
        // y 100 released at y 140 gives 40, so Up.
        float offsetY = mouseUp.y - DownPos.y;
        Debug.Log("OffestY" + offsetY);
        if (offsetY < -3)
        {
            return TouchDir.Down;
        }
        if(offsetY > 3)
        {
            return TouchDir.Up;
        }
        return TouchDir.None;
    }
}
