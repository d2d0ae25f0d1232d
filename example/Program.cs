/*
 * Registers builders for the Launch and HomePage scenes with EngineHost, loads Launch and steps
 * frames until HomePage's play animation reaches stand_by or 30 seconds pass. It then clicks the
 * privacy button and prints the scene, time, opened URL, log lines and requested ads. The HomePage
 * builder fills the captured home variable, which stays null until that scene is built.
 */
using System;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The start: plays the engine's part for the first two scenes. It builds the objects the launch and
// HomePage scenes hold, wires their fields as the inspector would, and runs frames; the game's own
// classes do the rest.
public static class Program
{
    public static void Main()
    {
        EngineHost.RegisterScene("Launch", () =>
        {
            GameObject logo = new GameObject("logo");
            // LauchManager gets the logo's transform as anim, as the inspector would.
            new GameObject("LauchManager").AddComponent<LauchManager>().anim = logo.transform;
        });

        // Captured by the builder below, so Main can read the HomePage that is built later.
        HomePage home = null;
        EngineHost.RegisterScene("HomePage", () =>
        {
            Transform canvas = Ui("Canvas", null).transform;
            canvas.gameObject.AddComponent<Canvas>();
            home = Ui("HomePage", canvas).AddComponent<HomePage>();
            home.logo = Ui("logo", canvas).AddComponent<SkeletonGraphic>();
            home.logo.gameObject.AddComponent<Button>();
            home.play = Ui("play", canvas).AddComponent<SkeletonGraphic>();
            home.playBtn = Ui("playBtn", canvas).AddComponent<Button>();
            home.privacyBtn = Ui("privacyBtn", canvas).AddComponent<Button>();
            home.rateUs = Ui("rateUs", canvas).AddComponent<Button>();
            home.store = Ui("store", canvas).AddComponent<Button>();
            home.reset = Ui("reset", canvas).AddComponent<Button>();
            home.moreGame = Ui("moreGame", canvas).AddComponent<MoreGameButton>();
            // HomePageManager shares HomePage's playBtn, not a button of its own.
            Ui("HomePageManager", canvas).AddComponent<HomePageManager>().playBtn = home.playBtn;
        });

        SceneManager.LoadScene("Launch");
        EngineHost.Step();
        Console.WriteLine("Scene: " + EngineHost.ActiveScene);

        // The buttons go live once the logo and play "show" animations have both completed.
        bool live = EngineHost.RunUntil(() => EngineHost.ActiveScene == "HomePage"
            && home != null && home.play.AnimationState.current != null
            && home.play.AnimationState.current.animationName == "stand_by", 30f);
        // One more frame before the click.
        EngineHost.Step();
        EngineHost.Click(home.privacyBtn);

        Console.WriteLine("Scene after " + Time.time.ToString("0.0") + " s: " + EngineHost.ActiveScene);
        // True only when RunUntil returned true and the privacy click added at least one URL.
        Console.WriteLine("Buttons live: " + (live && EngineHost.OpenedUrls.Count > 0)
            + (EngineHost.OpenedUrls.Count > 0 ? " (privacy opened " + EngineHost.OpenedUrls[0] + ")" : ""));
        Console.WriteLine("Log:");
        foreach (string line in EngineHost.Logs)
        {
            Console.WriteLine("  " + line);
        }
        // Each recorded ad is cast to AdsTpye so its enum name is printed.
        Console.WriteLine("Ads asked for: " + string.Join(", ", PluginManager.Instance.shownAds.ConvertAll(a => ((AdsTpye)a).ToString())));
    }

    /// <summary>
    /// Builds a UI object with a RectTransform; SetParent with false keeps its local layout instead
    /// of its world position.
    /// </summary>
    static GameObject Ui(string name, Transform parent)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        return go;
    }
}
