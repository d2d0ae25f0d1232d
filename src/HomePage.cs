/*
 * Home screen intro and menu. The logo's show animation plays first, then the play button's. Only
 * after both finish does InitBtn attach the menu listeners, so buttons do nothing during the
 * intro. Pressing play spawns a particle effect, waits two seconds and switches to the Loading
 * scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Spine.Unity;

public class HomePage : MonoBehaviour
{
    public SkeletonGraphic logo;
    public SkeletonGraphic play;

    public Button playBtn;
    public Button privacyBtn;
    public Button rateUs;
    public Button store;
    public Button reset;
    public MoreGameButton moreGame;

    private void Start()
    {
        EventHelper.sendScreenEvent("comb1.0_home");
        StartCoroutine(ShowLogo());
        logo.gameObject.GetComponent<Button>().onClick.AddListener(() => {
            // Stopping first makes each tap restart the logo sound rather than layering another
            // copy.
            AudioManager.Instance.StopSoundEffect("Sound/Home/LOGO");
            AudioManager.Instance.PlaySoundEffect("Sound/Home/LOGO");
        });

    }

    IEnumerator ShowLogo()
    {
        yield return new WaitForSeconds(1f);
        AudioManager.Instance.PlaySoundEffect("Sound/Home/LOGO");

        logo.gameObject.transform.DOScale(1, 0.5f);
        // The intro is chained through Complete events: logo show, logo idle loop with play button
        // show, then play button idle loop and button setup.
        logo.AnimationState.SetAnimation(0, "show", false).Complete += delegate (Spine.TrackEntry entry)
        {
            logo.AnimationState.SetAnimation(0, "stand_by", true);
            play.gameObject.transform.DOScale(1, 0.5f);
            play.AnimationState.SetAnimation(0, "show", false).Complete += delegate (Spine.TrackEntry y)
            {
                play.AnimationState.SetAnimation(0, "stand_by", true);
                // Runs once, after the play button's non-looping show animation completes.
                InitBtn();
            };
        };

    }

    void InitBtn()
    {
        playBtn.onClick.AddListener(() => {
            // Disabling the button blocks further clicks while the two-second delay before loading
            // runs.
            playBtn.enabled = false;
            playBtn.gameObject.transform.DOLocalRotate(new Vector3(0,0,360),1f,RotateMode.LocalAxisAdd);
            ClickPlay();
        });

        privacyBtn.onClick.AddListener(() => {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button");
            Application.OpenURL("https://www.studio.example/privacy/");
        });
        rateUs.onClick.AddListener(() => {
            AudioManager.Instance.PlaySoundEffect("Sound/UI/button");
            // Both popups pass two callbacks: the first hides the more-games button and the last
            // shows it again.
            Singleton<PopWindowMgr>.Instance.Open<RateUS>("RateUs",WindowAnimationType.ScaleFromCenter,()=> {
                MoreGameState(false);
            },null,()=> {
                MoreGameState(true);
            });
        });

        store.onClick.AddListener(()=> {
            Singleton<PopWindowMgr>.Instance.Open<StoreManager>("Store", WindowAnimationType.ScaleFromCenter, () => {
                MoreGameState(false);
            }, null, () => {
                MoreGameState(true);
            },true);
        });

        reset.onClick.AddListener(()=> {
            BackWindow backWindow = Singleton<PopWindowMgr>.Instance.Open<BackWindow>("BackWindow",  WindowAnimationType.ScaleFromCenter);
            // The reset confirmation is configured with BackType.Reset and an empty second
            // argument.
            backWindow.SetBgAndClick(BackType.Reset, string.Empty);
        });
    }

    void ClickPlay()
    {
        AudioManager.Instance.PlaySoundEffect("Sound/UI/button");
        AudioManager.Instance.PlaySoundEffect("Sound/Home/Play", 1,0.1f);
        GameObject pre = Resources.Load<GameObject>("Particle/particles_play_button");
        GameObject Effect = Instantiate(pre);
        // Parenting to the root Canvas with worldPositionStays false keeps the effect in UI space
        // before it is moved onto the button.
        Effect.transform.SetParent(GameObject.Find("/Canvas").transform, false);
        Effect.transform.position = playBtn.transform.position;
        // The target scene name is set before the Loading scene is requested.
        LoadingManager.SCENE_NAME = "StoryPage";
        StartCoroutine(LoadScene());
    }

    IEnumerator LoadScene()
    {
        yield return new WaitForSeconds(2f);
        Singleton<GameManager>.Instance.HomeTOMap = true;
        SceneManager.LoadSceneAsync("Loading");
    }

    public void MoreGameState(bool isShow)
    {
        moreGame.gameObject.SetActive(isShow);
    }
}
