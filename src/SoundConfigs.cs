/*
 * Collects sound file paths as string constants, grouped into UI, home page, opening story and
 * five level regions. The paths are slash-separated and carry no file extension; nothing in this
 * class loads them.
 */
using UnityEngine;

public class SoundConfigs {

    #region UI
    //对话框开启时的音效
    public const string Sound_Pop_Up_Open = "Sound/UI/pop_up_open";
    //对话框关闭时的音效
    public const string Sound_Pop_Up_Close = "Sound/UI/pop_up_close";
    //点击按钮
    public const string Sound_ClickBtn = "Sound/UI/button";
    //点击拍照
    public const string Sound_Camera = "Sound/UI/camera4";
    //一个工具完成时的音效
    public const string Sound_ToolFinish = "Sound/UI/shiny";
    //一个关卡完成时的音效
    public const string Sound_LevelFinish = "Sound/UI/magicfinish";
    //一个关卡失败时播放的效果音效
    public const string Sound_LevelFailed = "Sound/UI/Menu_FailError09";
    //工具拖动到盘子中使用时的效果音效
    public const string Sound_RopeSwing = "Sound/UI/RopeSwing";
    //桌子上的工具图标被点击时播放的音效
    public const string Sound_ToolDoneIcon = "Sound/UI/pencil";
    //爱心，比如从地图上进入到下一个场景的时候
    public const string Sound_Heart = "Sound/UI/heart";
    //进行辅助的时候播放
    public const string Sound_Button = "Sound/UI/button36";
    #endregion

    #region HOME
    //Home页面的logo
    public const string Sound_Logo = "Sound/Home/LOGO";
    //Home页面最开始的声音
    public const string Sound_PlayVoice = "Sound/Home/Play";
    #endregion

    #region OPEN STORY
    /// <summary>
    /// Numbered story clips; the number in each name matches the number in its path.
    /// </summary>
    public const string Open_Story_1 = "Sound/OpenStory/story1";
    public const string Open_Story_2 = "Sound/OpenStory/story2";
    public const string Open_Story_3 = "Sound/OpenStory/story3";
    #endregion

    #region  关卡一
    /// <summary>
    /// Several level-one constants point into the shared Sound/Common folder. Sound_ToolPlate uses
    /// Sound/Common/RopeSwing while Sound_RopeSwing uses Sound/UI/RopeSwing, so the two are
    /// different files. Sound_Oh_Fresh and Sound_Oh_Amazing keep spaces and punctuation in their
    /// paths, which must match the file names exactly.
    /// </summary>
    public const string Sound_Amazing = "Sound/Common/amazing";
    //看到颈链的时候
    public const string Sound_Fresh = "Sound/Common/Fresh";
    //好漂亮时播放
    public const string Sound_Nice = "Sound/Common/Nice";
    //化完妆或者做完指甲的时候
    public const string Sound_Oh_Fresh = "Sound/Common/Oh, fresh!";
    //换完衣服戴上首饰的时候
    public const string Sound_Oh_Amazing = "Sound/Common/It's amazing!";
    //工具拖动到漏斗里播放
    public const string Sound_Ouch = "Sound/Common/Ouch";
    //选择工具的时候
    public const string Sound_ToolPlate = "Sound/Common/RopeSwing";
    #endregion

    #region  关卡二
    //只要拖动到小孩身体任意部位一定会播放
    public const string Sound_Perfect = "Sound/Common/perfect";
    //每生成一次亮片播放一次,生成多少次就播放多少次
    public const string Sound_Sparkling = "Sound/Common/sparkling";
    //选择工具的时候
    public const string Sound_SelectTool = "Tools/button36";
    //化妆工具点击咨询原话的时候
    public const string Sound_HdfxPopup = "Tools/hd_fx_sys_popup";
    //使用眼影笔的时候
    public const string Sound_Didi = "Tools/didi";
    //使用眼影盘的时候
    public const string Sound_Blanket = "Tools/blanket";

    #endregion

    #region 关卡三
    /// <summary>
    /// These voice constants are listed out of numeric order, but each name's number matches its
    /// path's, so the order carries no meaning. The level-two paths above begin with Tools/ rather
    /// than Sound/.
    /// </summary>
    public const string Sound_Voice08 = "Sound/Training/hannah08";
    public const string Sound_Voice09 = "Sound/Training/hannah09";
    public const string Sound_Voice10 = "Sound/Training/hannah10";
    public const string Sound_Voice11 = "Sound/Training/hannah11";
    public const string Sound_Running = "Sound/Training/running";
    public const string Sound_Voice13 = "Sound/Training/hannah13";
    public const string Sound_Voice16 = "Sound/Training/hannah16";
    public const string Sound_Voice12 = "Sound/Training/hannah12";
    public const string Sound_Voice14 = "Sound/Training/hannah14";
    public const string Sound_Voice15 = "Sound/Training/hannah15";
    public const string Sound_Great = "Sound/Training/great";
    #endregion
    #region 关卡四
    /// <summary>
    /// Level four reuses the Sound/Training folder of level three.
    /// </summary>
    public const string Sound_Jump = "Sound/Training/jump";
    public const string Sound_Voice17 = "Sound/Training/hannah17";
    public const string Sound_ShortCountdown = "Sound/Training/ShortCountdown";
    #endregion
    #region 关卡五
    /// <summary>
    /// The only level-five sound, kept in Sound/Common.
    /// </summary>
    public const string Sound_Comb = "Sound/Common/comb_use"; 
    #endregion
}
