/*
 * Runs a four-step sound panel in which the bottom, left and right sliders and a switch button
 * each count once. The fourth step shows particles, then after 0.5 s closes the window and
 * finishes tool 4 in MusicRoomUI. Each slider counts only when it reaches exactly 1 and is then
 * disabled so it cannot count again, and the button disables itself. A guide finger first swipes
 * between leftTrans and rightTrans, then ShowLeadFigure moves it to the next unfinished step.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class SoundWindow : PopWindow
{
    public GameObject red1;
    public GameObject red2;
    public GameObject green1;
    public GameObject green2;
    public GameObject off;
    public GameObject on;
    public Transform leftTrans;
    public Transform rightTrans;
    public Transform leftTopTrans;
    public Transform leftBottomTrans;
    public Transform rightTopTrans;
    public Transform rightBottomTrans;
    public Slider bottom;
    public Slider left;
    public Slider right;
    public Button swithBtn;
    public Button close;
    private int count;
    public Sprite oN;
    FingerTool finger;
    int figureIndex;
    bool swithDone;
    bool leftDone;
    bool bottomDone;
    bool rightDone;
    public override void Start()
    {
        base.Start();
        green1.SetActive(false);
        green2.SetActive(false);
        on.SetActive(false);
        count = 0;
        figureIndex = 0;
        swithDone = false;
        leftDone = false;
        rightDone = false;
        bottomDone = false;

        bottom.onValueChanged.AddListener((value) =>
        {
            // The first ShowLeadFigure call returns early because bottomDone is still false. The
            // second, after the flag is set, moves the finger to the left slider.
            if (value == 1)
            {
                ShowLeadFigure();
                AudioManager.Instance.PlaySoundEffect("Sound/UI/button36");
                off.SetActive(false);
                on.SetActive(true);
                bottom.enabled = false;
                AddCount();
                bottomDone = true;
                ShowLeadFigure();
            }
        });
        left.onValueChanged.AddListener((value) =>
        {
            if (value == 1)
            {
                AudioManager.Instance.PlaySoundEffect("Sound/UI/button36");
                red1.SetActive(false);
                green1.SetActive(true);
                left.enabled = false;
                AddCount();
                // The flag is set before ShowLeadFigure, so the guide moves past this slider to
                // the right one.
                leftDone = true;
                ShowLeadFigure();
            }
        });
        right.onValueChanged.AddListener((value) =>
        {
            if (value == 1)
            {
                AudioManager.Instance.PlaySoundEffect("Sound/UI/button36");
                red2.SetActive(false);
                green2.SetActive(true);
                right.enabled = false;
                AddCount();
                rightDone = true;
                ShowLeadFigure();
            }
        });
        swithBtn.onClick.AddListener(() =>
        {
            // swithDone is set first, so once all sliders are done the guide stays hidden.
            swithDone = true;
            ShowLeadFigure();
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button36");
            swithBtn.enabled = false;
            swithBtn.gameObject.GetComponent<Image>().sprite = oN;
            AddCount();
        });
        close.onClick.AddListener(() =>
        {
            HideFinger();
            Close();
        });

        StartCoroutine(ShowFinger());
    }

    void HideFinger()
    {
        if (finger != null)
        {
            finger.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The guide stays put until the bottom slider is done. After that it points at the left
    /// slider, then the right, then pulses on the switch, and stays hidden once all are done.
    /// </summary>
    void ShowLeadFigure()
    {
        if (!bottomDone)
        {
            return;
        }
        HideFinger();
        if (!leftDone)
        {
            finger.gameObject.SetActive(true);
            finger.ShowTips(leftBottomTrans.position, leftTopTrans.position, 2);
        }
        else if (!rightDone)
        {
            finger.gameObject.SetActive(true);
            finger.ShowTips(rightBottomTrans.position, rightTopTrans.position, 2);
        }
        else if (!swithDone)
        {
            finger.gameObject.SetActive(true);
            finger.ShowScale(swithBtn.transform.position, Vector3.one, new Vector3(1.2f, 1.2f, 1));
        }
    }

    IEnumerator ShowFinger()
    {
        yield return new WaitForSeconds(0.2f);
        // After 0.2 s the finger is created once and reused on later calls.
        if (finger == null)
        {
            finger = FingerTool.Create();
        }
        finger.gameObject.SetActive(true);
        finger.ShowTips(leftTrans.position, rightTrans.position, 2);
    }

    public void AddCount()
    {
        count++;
        if (count >= 4)
        {
            StartCoroutine(Finish());
            // Particles show at once, while the close and the tool 4 finish wait 0.5 s in Finish.
            showToolParticles();
        }
    }
    IEnumerator Finish()
    {
        yield return new WaitForSeconds(0.5f);
        Close();
        MusicRoomUI.Instance.FinishTool4();
    }
}
