/*
 * Holds the game's string constants: in-app purchase product IDs, scene names, window names,
 * purchase keys and path prefixes for numbered image files. GetIAPID turns a purchase key into the
 * product ID for the store that the Android build reports. GetStreamPath completes a path prefix
 * with an index and the .png extension, and EndRoleDressManager uses it with the Level3 prefixes.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameConfigs {
    #region IAP
    // Android Market Product IDs
    private const string IAPID_ALL_AM = "com.pelmeren.vampire_princesslove.unlockall";
    /// <summary>
    /// The _AM and _GP sets name the same four products with two different ID strings; GetIAPID
    /// picks one set per device.
    /// </summary>
    private const string IAPID_PACK_LEVEL_AM = "com.pelmeren.vampire_princesslove.levels";
    private const string IAPID_PACK_DECORATION_AM = "com.pelmeren.vampire_princesslove.decorations";
    private const string IAPID_PACK_NOADS_AM = "com.pelmeren.vampire_princesslove.noads";

    // Google Play Market Product IDs
    private const string IAPID_ALL_GP = "com.pelmeren.vampire_princess_love.unlockall";
    private const string IAPID_PACK_LEVEL_GP = "com.pelmeren.vampire_princess_love.levels";
    private const string IAPID_PACK_DECORATION_GP = "com.pelmeren.vampire_princess_love.decorations";
    private const string IAPID_PACK_NOADS_GP = "com.pelmeren.vampire_princess_love.noads";
    #endregion

    #region SCENE_NAME
    /// <summary>
    /// Scene names. The level constants pair a level number with a theme word, and LEVEL_STORY and
    /// STORY_SCENE are separate strings.
    /// </summary>
    public const string LOADING_SCENE = "Loading";
    public const string HOME_SCENE = "HomePage";
    public const string MAP_SCENE = "Map";
    public const string LEVEL_STORY = "LevelStory";
    public const string STORY_SCENE = "StoryPage";
    public const string LEVEL1_SCENE = "Level1_Necklace";
    public const string LEVEL2_SCENE = "Level2_MakeUp";
    public const string LEVEL3_SCENE = "Level3_DressUp";
    public const string LEVEL4_SCENE = "Level4_School";
    public const string LEVEL5_SCENE = "Level5_Tennis";
    public const string LEVEL6_SCENE = "Level6_MusicRoom";
    #endregion

    /// <summary>
    /// Unlike the other constants here, this is a full absolute URL rather than a name or a
    /// relative path.
    /// </summary>
    public const string Privacy_Url = "https://www.pelmeren.com/privacy/";

    #region ITEM_NAME
    /// <summary>
    /// Window and panel names. A constant's name and value can differ, as Alter_Window holds
    /// "AlertPanel", so search by the value when tracing a window.
    /// </summary>
    public const string RATE_US = "RateUs";
    public const string RATE_US2 = "RateUs2";
    public const string STORE = "Store";
    public const string MINI_STORE = "MiniStore";
    public const string Back_Window = "BackWindow";
    public const string Photo_Window = "PhotoWindow";
    public const string Alter_Window = "AlertPanel";
    public const string Potion_Window = "MagicPotion";
    public const string Necklace_Window = "NecklaceDecorationUI";
    public const string Task_Window = "TaskWindow";
    public const string Eye_Window = "EyeWindow";
    public const string Mouth_window = "MouthWindow";
    public const string Schedule_Window = "Schedule";
    public const string Paint_Window = "PaintWindow";
    public const string Book_Window = "BookWindow";
    public const string VolleyBall_Window = "Volleyball";
    public const string Selfie_Window = "Selfie";
    public const string Sound_Window = "SoundWindow";
    public const string Guitar_Window = "Guitar";
    public const string Canvas_Paint = "CanvasPaint";
    #endregion

    #region IAP
    /// <summary>
    /// These are the only keys GetIAPID maps; any other key returns an empty string.
    /// </summary>
    public const string IAP_ITEM_ALL_KEY = "IAPID_ALL";
    public const string IAP_ITEM_LEVELS_KEY = "IAPID_LEVELS";
    public const string IAP_ITEM_DECORATION_KEY = "IAPID_DECORATION";
    public const string IAP_ITEM_NOADS_KEY = "IAPID_NOADS";
    #endregion

    #region PreloadPath
    /// <summary>
    /// Prefixes completed by GetStreamPath. Each ends with an underscore so that the index follows
    /// it; for example, Blusher with 2 gives "Level2/blusher/blusher_2.png".
    /// </summary>
    public const string Blusher = "Level2/blusher/blusher_";
    public const string Eyelash_Open = "Level2/eyelashOpen/eyelashOpen_";
    public const string Eyelight = "Level2/eyelight/eyelight_";
    public const string EyeShadow = "Level2/eyeshadow/eyeshadow_";
    public const string Small_Eyelight = "Level2/smalleyelight/smalleyelight_";
    public const string Small_Eyelash = "Level2/smalleyelash/smalleyelash_";

    public const string MouthStyle_Up = "Level2/mouthstyle/mouthstyleup_";
    public const string MouthStyle_Down = "Level2/mouthstyle/mouthstyledown_";
    public const string MouthFigure_Up = "Level2/mouthfigure/mouthfigureup_";
    public const string MouthFigure_Down = "Level2/mouthfigure/mouthfiguredown_";
    public const string Small_MouthStyle_Up = "Level2/smallmouthstyle/smallmouthstyleup_";
    public const string Small_MouthStyle_Down = "Level2/smallmouthstyle/smallmouthstyledown_";
    public const string Small_MouthFigure_Up = "Level2/smallmouthfigure/smallmouthfigureup_";
    public const string Small_MouthFigure_Down = "Level2/smallmouthfigure/smallmouthfiguredown_";


    public const string Dress = "Level3/dress/dress_";
    public const string Dress_Top = "Level3/top/top_";
    public const string Dress_Down = "Level3/down/down_";
    public const string Dress_Shoes = "Level3/shoes/shoes_";
    public const string Dress_Bag = "Level3/bag/bag_";

    public const string Sticker = "Level4/sticker/sticker_";
    public const string Paint_Figure = "Level4/figure/figure_";

    public const string Canvas_Sticker = "Level6/canvasSticker/canvasSticker_";
    /// <summary>
    /// Unlike the other prefixes, Eye_Paint has no folder and no trailing underscore, so
    /// GetStreamPath would give "Eye" plus the index, for example "Eye3.png".
    /// </summary>
    public const string Eye_Paint = "Eye";
    #endregion

    #region Utils
    public static string GetIAPID(string key)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // The store is read from a static int field of a Java object through the Android
            // bridge. platformCode 32 selects the _GP IDs, and every other value selects the _AM
            // IDs.
            int platform = AndroidHelper.getIapManagerAndroidObject().GetStatic<int>("platformCode");
            if (platform == 32)
            {
                switch (key)
                {
                    case IAP_ITEM_LEVELS_KEY:
                        return IAPID_PACK_LEVEL_GP;
                    case IAP_ITEM_DECORATION_KEY:
                        return IAPID_PACK_DECORATION_GP;
                    case IAP_ITEM_NOADS_KEY:
                        return IAPID_PACK_NOADS_GP;
                    case IAP_ITEM_ALL_KEY:
                        return IAPID_ALL_GP;
                }
            }
            else {
                switch (key) {
                    case IAP_ITEM_LEVELS_KEY:
                        return IAPID_PACK_LEVEL_AM;
                    case IAP_ITEM_DECORATION_KEY:
                        return IAPID_PACK_DECORATION_AM;
                    case IAP_ITEM_NOADS_KEY:
                        return IAPID_PACK_NOADS_AM;
                    case IAP_ITEM_ALL_KEY:
                        return IAPID_ALL_AM;
                }
            }
        }
        
        
        // Reached on every platform other than Android and for any key not in the switches, so
        // callers get an empty string rather than null.
        return string.Empty;
    }
    public static string GetStreamPath(string path, int index) {
        // The index is appended as plain decimal text with no padding: index 12 gives prefix +
        // "12.png", and a negative index keeps its minus sign.
        return path + index + ".png";
    }
    #endregion
}
