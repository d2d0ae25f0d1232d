/*
 * Types a fixed monologue into a Text one character per tick over typing sound and background
 * music, then loads the Loading scene with Map set as the destination.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PreViewManager : MonoBehaviour
{
    public Text text;
    string word;
    int endPos;
    float time;
    public AudioClip bgMusic;
    // Use this for initialization
    void Start()
    {
        time = 0;
        endPos = 0;
        word = "Mike is a good boy, but I'm a vampire girl. Should I agree to be his girlfriend?Human boy with Vampire girl?";
        AudioManager.Instance.PlayBgMusic(bgMusic);
        AudioManager.Instance.PlayMusic("Sound/Common/typing");
        AudioManager.Instance.PlaySoundEffect("Sound/Level6/preview");

    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;
        // Each tick past 0.06 s adds one character. Resetting time to 0 instead of subtracting
        // limits it to one character per frame.
        if (time > 0.06f)
        {
            endPos++;
            // endPos goes one past word.Length, so the full line stays shown for one extra tick
            // before loading starts. Disabling the component stops Update but not the coroutine
            // just started.
            if (endPos > word.Length)
            {
                StartCoroutine(LoadScene());
                AudioManager.Instance.StopMusicByPath("Sound/Common/typing");
                enabled = false;
            }
            else
            {
                text.text = word.Substring(0, endPos);
            }
            time = 0;
        }
    }

    IEnumerator LoadScene()
    {
        yield return new WaitForSeconds(1);
        LoadingManager.SCENE_NAME = "Map";
        GameManager.Instance.HomeTOMap = false;
        SceneManager.LoadSceneAsync("Loading");
    }
}
