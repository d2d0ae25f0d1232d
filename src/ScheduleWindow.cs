/*
 * Popup that flies five schedule cards into place and counts how many have been placed, showing
 * progress as count/total. Reaching five closes it after half a second and reports the first tool
 * as finished to SchoolUI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ScheduleWindow : PopWindow
{
    private int count;
    public Text text;
    private int totalCount;
    public Transform tool;
    public Transform pos;
    public Button Close;
    public static ScheduleWindow Instance;
    public override void Start()
    {
        base.Start();
        Instance = this;
        count = 0;
        totalCount = 5;
        text.text = count.ToString() + "/" + totalCount.ToString();
        StartCoroutine(ShowTool());

        Close.onClick.AddListener(()=> {
            base.Close();
        });
    }

    IEnumerator ShowTool()
    {
        yield return new WaitForSeconds(0.5f);
        AudioManager.Instance.PlaySoundEffect("Sound/Common/cracking");
        // Child i of tool moves to child i of pos, each move starting 0.2 seconds after the last,
        // so both parents need at least five children.
        tool.GetChild(0).DOMove(pos.GetChild(0).transform.position,0.7f);
        yield return new WaitForSeconds(0.2f);
        tool.GetChild(1).DOMove(pos.GetChild(1).transform.position, 0.7f);
        yield return new WaitForSeconds(0.2f);
        tool.GetChild(2).DOMove(pos.GetChild(2).transform.position, 0.7f);
        yield return new WaitForSeconds(0.2f);
        tool.GetChild(3).DOMove(pos.GetChild(3).transform.position, 0.7f);
        yield return new WaitForSeconds(0.2f);
        tool.GetChild(4).DOMove(pos.GetChild(4).transform.position, 0.7f);
    }

    public void AddCount()
    {
        count++;
        text.text = count.ToString() + "/" + totalCount.ToString();
        // On the fifth call, for example, the label reads 5/5 and the close coroutine starts.
        if (count >= 5)
        {
            StartCoroutine(CloseWindow());
            showToolParticles();
        }
    }
    
    IEnumerator CloseWindow()
    {
        yield return new WaitForSeconds(0.5f);
        SchoolUI.Instance.FinishTool1();
        base.Close();
    }
}
