/*
 * Runs a three-page intro story. Each page shows its own objects, loops its Spine animation, plays
 * a narration clip and sets the caption from a fixed dialog list. The skip button is hidden on
 * every page change and shown again by a coroutine after that page's showTime. A skip from page 3
 * loads Map if GameData.MaxAvailableId is at least 1, and Level1_Necklace otherwise, by way of the
 * Loading scene.
 */
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StoryManager : MonoBehaviour
{
    public SkeletonAnimation story2_anim;
    public SkeletonAnimation story3_anim;
    public SkeletonAnimation story1_sky;
    public GameObject story1_girl;
    public GameObject story2_castle;
    public GameObject story3_girl;
    public GameObject story3_bg;
    public GameObject story2_bg;
    private List<string> dialog = new List<string>();
    /// <summary>
    /// This is the number of seconds before the skip button reappears, and it must be set before
    /// ShowSkipBtn is started.
    /// </summary>
    private float showTime;
    public Text text;
    public GameObject skip;
    /// <summary>
    /// This is the 1-based page number, so the caption shown is dialog[index - 1].
    /// </summary>
    private int index;
    public AudioClip bgm;
    // Start is called before the first frame update
    void Start()
    {
        EventHelper.sendScreenEvent("comb1.0_story", false);
        AudioManager.Instance.PlayBgMusic(bgm);
        dialog.Add("I’m Rebecca and I am a vampire princess. I do not want to continue my endless and boring life at vampire kingdom.");
        dialog.Add("So I sneaked out of the castle to be part of the human world. Then again, I can’t survive in the sunlight, so I looked for a witch to help.");
        dialog.Add("The witch gave me a magic stone that allows me to walk in the sun.");
        StoryPage1(true);
        StoryPage2(false);
        StoryPage3(false);
        index = 1;
        showTime = 6;
        AudioManager.Instance.PlaySoundEffect("Sound/OpenStory/story1");
        text.text = dialog[0];
        skip.SetActive(false);
        StartCoroutine(ShowSkipBtn());
    }

    /// <summary>
    /// Example: on page 3, index becomes 4 and no case matches. The page stays as it is, the skip
    /// coroutine reuses the old showTime of 4, and the scene load starts one second later.
    /// </summary>
    public void ClickSkip() {
        skip.SetActive(false);
        index += 1;
        switch (index) {
            case 2:
                showTime = 8;
                text.text = dialog[1];
                AudioManager.Instance.PlaySoundEffect("Sound/OpenStory/story2");
                StoryPage1(false);
                StoryPage2(true);
                StoryPage3(false);
                break;
            case 3:
                showTime = 4;
                text.text = dialog[2];
                AudioManager.Instance.PlaySoundEffect("Sound/OpenStory/story3");
                StoryPage1(false);
                StoryPage2(false);
                StoryPage3(true);
                break;
        }
        StartCoroutine(ShowSkipBtn());
        if (index == 4)
        {
            StartCoroutine(LoadScene());
        }
    }

    IEnumerator LoadScene() {

        yield return new WaitForSeconds(1);
        if (GameData.Instance.MaxAvailableId  >= 1)
        {
            // The target scene name is stored on LoadingManager before the Loading scene is
            // opened.
            LoadingManager.SCENE_NAME = "Map";
        }
        else {
            LoadingManager.SCENE_NAME = "Level1_Necklace";
        }
        SceneManager.LoadSceneAsync("Loading");
    }

    IEnumerator ShowSkipBtn() {
        // The wait length is taken from showTime at the moment the coroutine starts.
        yield return new WaitForSeconds(showTime);
        skip.SetActive(true);
    }

    /// <summary>
    /// Each page method shows or hides its objects together. Only when showing does it restart the
    /// animation named "animation" on track 0, in a loop.
    /// </summary>
    public void StoryPage1(bool play)
    {
        story1_girl.SetActive(play);
        story1_sky.gameObject.SetActive(play);
        if (play)
        {
            story1_sky.AnimationState.SetAnimation(0, "animation", true);
        }
    }

    public void StoryPage2(bool play)
    {
        story2_castle.SetActive(play);
        story2_bg.SetActive(play);
        story2_anim.gameObject.SetActive(play);
        if (play)
        {
            story2_anim.AnimationState.SetAnimation(0, "animation", true);
        }
    }

    public void StoryPage3(bool play)
    {
        story3_bg.SetActive(play);
        story3_girl.SetActive(play);
        story3_anim.gameObject.SetActive(play);
        if (play)
        {
            story3_anim.AnimationState.SetAnimation(0, "animation", true);
        }
    }
}
