/*
 * Runs the level map scene. On entry it may show ads and a rating prompt, wires the home button
 * and six level buttons, and places an arrow marker at the level stored in
 * GameManager.curArrowIndex. Tapping a level disables every level button and walks the arrow node
 * by node along fixed anchored positions with DOTween. It then saves the new index, zooms the map
 * and loads the chosen scene through the Loading scene. Background music stops and restarts around
 * interstitial ads through handlers added in Awake and removed in OnDestroy.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class MapManager : BasePageManager
{
    public Button homeBtn;
    public MoreGameButton moreGame;
    public List<Sprite> levelBtnBg = new List<Sprite>();
    public List<Button> levelBtns = new List<Button>();
    /// <summary>
    /// Static, so it counts map visits across scene loads; Start opens the rating popup on every
    /// third visit and sets it back to 0.
    /// </summary>
    private static int Count = 0;
    public RectTransform arrow;
    public Sprite before;
    public Sprite after;
    public GameObject lightObj;
    public GameObject levelGroup;
    public GameObject buildingGroup;
    public GameObject bg;
    public RectTransform castle;
    /// <summary>
    /// 1-based level the arrow stands on, copied from GameManager in Start and updated when a walk
    /// ends.
    /// </summary>
    private int cur_level=0;
    /// <summary>
    /// arrowPos holds one position per level (index = level - 1); movePos holds the same points
    /// plus an extra bend at index 1, between levels 1 and 2.
    /// </summary>
    private List<Vector2> arrowPos = new List<Vector2>();
    private List<Vector2> movePos = new List<Vector2>();

    /// <summary>
    /// Positions still to visit in the current walk; Move takes them from the front.
    /// </summary>
    private List<Vector2> m_pathNodes = new List<Vector2>();
    private void Awake()
    {
        // Ads run only when they have not been removed by purchase and HomeTOMap is false;
        // ChangScene clears HomeTOMap before leaving for a level.
        if (!PluginManager.Instance.IsAdRemovedByIAP && !Singleton<GameManager>.Instance.HomeTOMap)
        {
            
            Debug.Log("HomeToMAp" + Singleton<GameManager>.Instance.HomeTOMap);
            PluginManager.Instance.adsPlugin.ShowAd((int)AdsTpye.Banner);
            PluginManager.Instance.adsPlugin.ShowAd((int)AdsTpye.Interstitial);
            PluginManager.Instance.adsPlugin.SetPosition((int)AdsTpye.Interstitial, (int)batterPos.TopLeft);
            // These handlers are removed in OnDestroy; removing a delegate that was never added to
            // a C# event does nothing.
            PluginManager.Instance.OnAdsRemoveHandler += PlayBGMHandler;
            PluginManager.Instance.OnAdsShowHandler += StopBGMHandler;
        }
        AudioManager.Instance.PlayBgMusic(bgMusic, true);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        PluginManager.Instance.OnAdsRemoveHandler -= PlayBGMHandler;
        PluginManager.Instance.OnAdsShowHandler -= StopBGMHandler;
    }

    void StopBGMHandler(AdType type)
    {
        // Only interstitial ads pause and resume the music; other ad types are ignored.
        if (type == AdType.AdTypeInterstitialAds)
        {
            AudioManager.Instance.StopBgMusic();
        }
    }

    void PlayBGMHandler(AdType type)
    {
        if (type == AdType.AdTypeInterstitialAds)
        {
            AudioManager.Instance.PlayBgMusic(bgMusic, true);
        }
    }
    protected override void Start()
    {
        // light is a one-shot flag: the light object is shown once and the flag is cleared.
        if (Singleton<GameManager>.Instance.light)
        {
            lightObj.SetActive(true);
            Singleton<GameManager>.Instance.light = false;
        }
        EventHelper.sendScreenEvent("comb1.0_map", false);
        // Example: on the third visit Count reaches 3, RateUS opens with the first callback hiding
        // the more-games button and the third showing it again, and Count returns to 0.
        Count++;
        if (Count >= 3)
        {
            Singleton<PopWindowMgr>.Instance.Open<RateUS>("RateUs", WindowAnimationType.ScaleFromCenter, () =>
            {
                moreGame.gameObject.SetActive(false);
            }, null, () =>
            {
                moreGame.gameObject.SetActive(true);
            }, false);
            Count = 0;
        }

        homeBtn.onClick.AddListener(() =>
        {

            AudioManager.Instance.PlaySoundEffect("Sound/UI/button36", 1f, 0.0f);
            LoadingManager.SCENE_NAME = "HomePage";
            SceneManager.LoadSceneAsync("Loading");
        });

        InitLevelBtn();
        // The arrow's sprite changes from before to after once MaxAvailableId reaches 2.
        if (GameData.Instance.MaxAvailableId >= 2)
        {          
            arrow.gameObject.GetComponent<Image>().sprite = after;
        }
        else
        {          
            arrow.gameObject.GetComponent<Image>().sprite = before;          
        }
        // InitPos must fill the lists before the arrow is placed; curArrowIndex is used 1-based,
        // so it has to lie from 1 to 6 to index arrowPos.
        InitPos();
        cur_level = Singleton<GameManager>.Instance.curArrowIndex;
        arrow.anchoredPosition = arrowPos[Singleton<GameManager>.Instance.curArrowIndex-1];
    }

    private void InitPos()
    {
        arrowPos.Add( new Vector2(-5f, -191f));
        arrowPos.Add(new Vector2(-30.5f, -19f));
        arrowPos.Add(new Vector2(-143f, 39f));
        arrowPos.Add(new Vector2(-52f, 118.3f));
        arrowPos.Add(new Vector2(59f, 198.2f));
        arrowPos.Add(new Vector2(-52f, 281f));

        movePos.Add(new Vector2(-5f, -191f));
        movePos.Add(new Vector2(110f,-115f));
        movePos.Add(new Vector2(-30.5f, -19f));
        movePos.Add(new Vector2(-143f, 39f));
        movePos.Add(new Vector2(-52f, 118.3f));
        movePos.Add(new Vector2(59f, 198.2f));
        movePos.Add(new Vector2(-52f, 281f));

    }

    private void MoveArrow(int toLevel, string scenename)
    {
        // Every level button goes off, so no other tap starts a second walk or scene change.
        levelBtns.ForEach(b => b.enabled = false);
        // Tapping the level the arrow already stands on skips the walk and goes straight to the
        // scene change.
        if (toLevel == cur_level)
        {
            StartCoroutine(ChangScene(scenename, 2));
            return;
        }
        int min = Mathf.Min(cur_level, toLevel);
        int max = Mathf.Max(cur_level, toLevel);
        m_pathNodes.Clear();
        // Any walk that touches level 1 uses movePos to pass the bend; example 1 to 3: min 1, max
        // 3, i runs 0 to 3, giving level 1, bend, level 2, level 3.
        if (cur_level==1 || toLevel == 1)
        {
            for (int i = min - 1; i <= max; i++)
            {
                Vector2 pos = movePos[i];
                m_pathNodes.Add(pos);
            }
        }
       
        else
        {
            // Without level 1 the path is arrowPos[min-1] to arrowPos[max-1]; example 2 to 4 gives
            // arrowPos[1], [2], [3], starting at the current spot.
            for (int i = min - 1; i < max; i++)
            {
                Vector2 pos = arrowPos[i];
                m_pathNodes.Add(pos);
            }
        }

        // Both lists are built from low to high, so a walk to a lower level is reversed to start
        // at the arrow and end at the target; example 3 to 1 ends at movePos[0].
        if (toLevel < cur_level)
        {
            m_pathNodes.Reverse();
        }

        StartCoroutine(Move(toLevel, scenename));
    }

    /// <summary>
    /// Each call tweens the arrow to the first node over 0.5 s, then starts a new coroutine for the
    /// rest; an empty list stores the level in both places and begins the scene change.
    /// </summary>
    private IEnumerator Move(int toLevel, string sceneName)
    {

        if (m_pathNodes.Count > 0)
        {
            var node = m_pathNodes[0];
            m_pathNodes.RemoveAt(0);
            // Stops any tween still running on the arrow before the next one starts.
            arrow.DOKill();
            yield return arrow.DOAnchorPos(node, 0.5f).SetEase(Ease.Linear).WaitForCompletion();
            StartCoroutine(Move(toLevel, sceneName));
        }
        else
        {
            cur_level = toLevel;
            Singleton<GameManager>.Instance.curArrowIndex = toLevel;
            StartCoroutine(ChangScene(sceneName, 2));
        }
    }

    /// <summary>
    /// Button i starts level i + 1 with its scene name; levelBtns needs at least six buttons and
    /// levelBtnBg at least four sprites, since indexes up to 5 and 3 are used.
    /// </summary>
    private void InitLevelBtn()
    {
        SetBtnEnable();
        // Each button gets the tapped sprite (levelBtnBg[2]); MoveArrow disables them all.
        levelBtns[0].onClick.AddListener(() =>
        {
            MoveArrow(1,"Level1_Necklace");
            levelBtns[0].gameObject.GetComponent<Image>().sprite = levelBtnBg[2];
            levelBtns[0].enabled = false;
            EventHelper.sendScreenEvent(EventHelper.LevelScreenNames[0], false);
        });
        levelBtns[1].onClick.AddListener(() =>
        {
            MoveArrow(2, "Level2_MakeUp");
            levelBtns[1].gameObject.GetComponent<Image>().sprite = levelBtnBg[2];
            levelBtns[1].enabled = false;
            EventHelper.sendScreenEvent(EventHelper.LevelScreenNames[1], false);
        });
        levelBtns[2].onClick.AddListener(() =>
        {
            MoveArrow(3, "Level3_DressUp");
            levelBtns[2].gameObject.GetComponent<Image>().sprite = levelBtnBg[2];
            levelBtns[2].enabled = false;
            EventHelper.sendScreenEvent(EventHelper.LevelScreenNames[2], false);
        });
        levelBtns[3].onClick.AddListener(() =>
        {
            MoveArrow(4, "Level4_School");
            levelBtns[3].gameObject.GetComponent<Image>().sprite = levelBtnBg[2];
            levelBtns[3].enabled = false;
            EventHelper.sendScreenEvent(EventHelper.LevelScreenNames[3], false);

        });
        levelBtns[4].onClick.AddListener(() =>
        {
            MoveArrow(5, "Level5_Tennis");
            levelBtns[4].gameObject.GetComponent<Image>().sprite = levelBtnBg[2];
            levelBtns[4].enabled = false;
            EventHelper.sendScreenEvent(EventHelper.LevelScreenNames[4], false);
        });
        levelBtns[5].onClick.AddListener(() =>
        {
            MoveArrow(6, "Level6_MusicRoom");
            levelBtns[5].enabled = false;
            levelBtns[5].gameObject.GetComponent<Image>().sprite = levelBtnBg[2];
            EventHelper.sendScreenEvent(EventHelper.LevelScreenNames[5], false);
        });
        

    }
    /// <summary>
    /// Scales the map layers to 1.5 over one second and slides the castle as a zoom, waits delay
    /// seconds (2 from both callers), then clears HomeTOMap, loads the target through the Loading
    /// scene and records the lowercase scene name as the level user property.
    /// </summary>
    IEnumerator ChangScene(string sceneName,float delay)
        {
        levelGroup.transform.DOScale(1.5f, 1);
        bg.transform.DOScale(1.5f, 1);
        buildingGroup.transform.DOScale(1.5f, 1);
        castle.transform.DOScale(1.5f, 1);
        castle.DOAnchorPos(new Vector2(-334f, -732f),1f);
        yield return new WaitForSeconds(delay);
        Singleton<GameManager>.Instance.HomeTOMap = false;
        LoadingManager.SCENE_NAME = sceneName;
        SceneManager.LoadSceneAsync("Loading");
        if (!string.IsNullOrEmpty(sceneName))
        {
            PluginManager.Instance.analyticsPlugin.SetUserProperty("level", sceneName.ToLower());
        }
    }
    private void SetBtnEnable()
    {
        // Button 0 is skipped and keeps its inspector state; for the others levelClick[i] picks
        // sprite 1 with the button on or sprite 0 with it off.
        for (int i = 1; i < levelBtns.Count; i++)
        {
            if (Singleton<GameManager>.Instance.levelClick[i])
            {
                levelBtns[i].gameObject.GetComponent<Image>().sprite = levelBtnBg[1];
                levelBtns[i].enabled = true;
            }
            else
            {
                levelBtns[i].gameObject.GetComponent<Image>().sprite = levelBtnBg[0];
                levelBtns[i].enabled = false;
            }
        }
        // A newLevelIndex from 1 to 5 marks that button as new: its second child is shown and
        // sprite 3 replaces the one chosen above; other values mark nothing.
        if (Singleton<GameManager>.Instance.newLevelIndex > 0 && Singleton<GameManager>.Instance.newLevelIndex < 6)
        {
            levelBtns[Singleton<GameManager>.Instance.newLevelIndex].transform.GetChild(1).gameObject.SetActive(true);
            levelBtns[Singleton<GameManager>.Instance.newLevelIndex].gameObject.GetComponent<Image>().sprite = levelBtnBg[3];
        }
    }
}
