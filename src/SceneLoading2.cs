/*
 * Runs a loading screen that survives scene changes. ShowLoading fades in the overlay, LoadScene
 * loads nextScene asynchronously, and RemoveLoading fades the overlay out and destroys the object,
 * with an event raised at each stage. When isAutoLoad is set the three coroutines chain
 * themselves; otherwise the caller must start the next one. m_ao is non-null only while a load is
 * running, and Update uses that as its loading flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoading2 : MonoBehaviour
{

    public CanvasGroup group;
    public float delay = 0f;
    public string nextScene;
    public float tweenTime = .5f;

    public bool IsShowLoading = true;

    public Transform loadingContent;

    AsyncOperation m_ao;

    public event Action OnLoading;

    public event Action OnLoadStart;

    public event Action OnLoadEnd;

    public event Action OnRemoved;

    public AsyncOperation asyncOperation {
        get {
            return m_ao;
        }
    }

    public bool isAutoLoad;

    void Awake() {
        DontDestroyOnLoad(this.gameObject);
    }

    void Start() {
        loadingContent.gameObject.SetActive(false);
    }

    /// <summary>
    /// With delay 0.5 and IsShowLoading on, OnLoadStart fires after about 2.5 seconds. With auto
    /// load, the scene request follows one second later.
    /// </summary>
    public IEnumerator ShowLoading() {

        group.alpha = 0;

        yield return new WaitForSeconds(delay);
        if (IsShowLoading)
        {
            group.alpha = 1;
            loadingContent.gameObject.SetActive(true);

            yield return new WaitForSeconds(2.0f);
        }

        if (OnLoadStart != null) {
            OnLoadStart();
        }

        if (isAutoLoad) {
            StartCoroutine(LoadScene());
        }
    }

    public IEnumerator LoadScene() {
        if (OnLoading != null) {
            OnLoading();
        }

        yield return new WaitForSeconds(1f);
        m_ao = SceneManager.LoadSceneAsync(nextScene);

        while (!m_ao.isDone) {
            yield return 0;
        }
        // Cleared so that Update stops logging progress and may destroy this object.
        m_ao = null;

        Resources.UnloadUnusedAssets();

        if (OnLoadEnd != null) {
            OnLoadEnd();
        }

        if (isAutoLoad) {
            StartCoroutine(RemoveLoading());
        }
    }

    public IEnumerator RemoveLoading() {
        yield return group.DOFade(0, tweenTime).SetDelay(.2f).WaitForCompletion();
        doRemoveLoading();
    }

    public void doRemoveLoading() {
        // Destroy takes effect at the end of the frame, so OnRemoved handlers still run against a
        // live object.
        Destroy(this.gameObject);
        if (OnRemoved != null) {
            OnRemoved();
        }
    }

    void Update() {
        if (m_ao != null) {
            print("Loading scene ..." + m_ao.progress);
        }
        else {
            if (!string.IsNullOrEmpty(nextScene) && PluginManager.Instance.isIap) {
                Destroy(this.gameObject);
            }
        }

    }
}
