/*
 * Startup scene that loads saved data, restores level unlock state and audio mute, then switches
 * to the SCENE_NAME scene after delay seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

public class LoadingManager : MonoBehaviour {

	public static string SCENE_NAME = "HomePage";
	public static float delay = 4.0f;

    // Use this for initialization
    void Start () {
        GameData.Instance.loadDatas();
        Singleton<GameManager>.Instance.SetLevelClickState(GameData.Instance.MaxAvailableId);
        // Volume is all or nothing: 1 when audio is on, 0 otherwise.
        AudioListener.volume = GameData.Instance.AudioOn ? 1 : 0;
        StartCoroutine(LoadSceneWithDelay());
    }

    private IEnumerator LoadSceneWithDelay() {
        yield return new WaitForSeconds(delay);
        SceneManager.LoadSceneAsync(SCENE_NAME);
    }

}
