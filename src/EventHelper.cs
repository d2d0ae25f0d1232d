/*
 * Holds screen name strings and reports entering a screen by logging the name and passing it, with
 * the isShowCBCP flag, to ModuleManager.EnterModule.
 */
using UnityEngine;

public class EventHelper
{
	public const string ScreenName_Studio = "comb1.0_studio";
	public const string ScreenName_Home = "comb1.0_home"; 
	public const string ScreenName_Story = "comb1.0_story";
	public const string ScreenName_Map = "comb1.0_map";


	/// <summary>
	/// One name per level screen, six in all.
	/// </summary>
	public static string[] LevelScreenNames = new string[]{
		"comb1.0_core_design_necklace",
		"comb1.0_core_spa",
		"comb1.0_core_dressup",
		"comb1.0_core_lockerroom",
		"comb1.0_core_treatment",
		"comb1.0_core_musicroom",
	};
		

	public static void sendScreenEvent (string _eventName, bool isShowCBCP = false)
	{
		Debug.Log ("ScreenEvent-------->" + _eventName);
		ModuleManager.Instance.EnterModule(_eventName, isShowCBCP);
	}
}
