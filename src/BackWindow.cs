/*
 * A confirmation popup whose background picture and yes-action are chosen by a BackType. The
 * yes-action is one of: quitting the app, loading the home page or the map through the Loading
 * scene, resetting the game, or resetting one of four drawing windows. For the clear cases the
 * caller must first hand over the target window with the matching setter, because each lambda
 * reads the field only when yes is tapped. The no and close buttons only close the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class BackWindow : PopWindow
{
    public Sprite backMapBg;
    public Sprite backHomeBg;
    public Sprite exitGameBg;
    public Sprite resetGameBg;
    public Sprite clearBg;
    public SpriteRenderer bg;
    public Button yes;
    public Button no;
    public Button close;
    MouthWindow mouth;
    EyeWindow eye;
    PaintWindow paint;
    CanvasPaintWindow canvasPaint;
    /// <summary>
    /// A BackType not handled by the switch leaves the background and the yes button unchanged,
    /// while no and close are still wired to close the window.
    /// </summary>
    public void SetBgAndClick(BackType type, string levelname = "")
    {
        switch (type)
        {
            case BackType.ExitGame:
                bg.sprite = exitGameBg;

                yes.onClick.AddListener(() =>
                {
                    Application.Quit();
                    Close();
                });
                break;
            case BackType.Home:
                bg.sprite = backHomeBg;
                yes.onClick.AddListener(() =>
                {
                    // The target scene name and a one-second delay go into LoadingManager's static
                    // fields before the Loading scene starts loading asynchronously.
                    LoadingManager.SCENE_NAME = "HomePage";
                    LoadingManager.delay = 1.0f;
                    SceneManager.LoadSceneAsync("Loading");
                    Close();
                });
                break;
            case BackType.Map:
                bg.sprite = backMapBg;
                yes.onClick.AddListener(() =>
                {
                    LoadingManager.SCENE_NAME = "Map";
                    LoadingManager.delay = 1.0f;
                    SceneManager.LoadSceneAsync("Loading");
                    Close();
                });
                break;
            case BackType.Reset:
                bg.sprite = resetGameBg;
                yes.onClick.AddListener(() =>
                {
                    Singleton<GameManager>.Instance.Reset();
                    Close();
                });
                break;
            case BackType.ClearMouth:
                bg.sprite = clearBg;
                yes.onClick.AddListener(() =>
                {
                    // mouth is null unless SetMouthWindow ran before the tap; the same holds for
                    // eye, paint and canvasPaint in the cases below.
                    mouth.Reset();
                    Close();
                });
                break;
            case BackType.ClearEye:
                bg.sprite = clearBg;
                yes.onClick.AddListener(() =>
                {
                    eye.Reset();
                    Close();
                });
                break;
            case BackType.ClearPaint:
                bg.sprite = clearBg;
                yes.onClick.AddListener(() =>
                {
                    paint.Reset();
                    Close();
                });
                break;
            case BackType.ClearCanvasPaint:
                bg.sprite = clearBg;
                yes.onClick.AddListener(() =>
                {
                    canvasPaint.Reset();
                    Close();
                });
                break;
        }
        no.onClick.AddListener(() => Close());
        close.onClick.AddListener(() => { Close(); });
    }

    /// <summary>
    /// Each setter stores the window that the matching Clear case resets; only the one for the
    /// chosen BackType is read.
    /// </summary>
    public void SetMouthWindow(MouthWindow win)
    {
        mouth = win;
    }
    public void SetEyeWindow(EyeWindow win)
    {
        eye = win;
    }
    public void SetPaintWindow(PaintWindow win)
    {
        paint = win;
    }

    public void SetCanvasPaint(CanvasPaintWindow win)
    {
        canvasPaint = win;
    }
}
