/*
 * Exposes the streaming assets folder path, ending in a slash, for building file paths.
 */
using UnityEngine;
public class FileUtil
{
    public static string streamingAssetPath = Application.streamingAssetsPath + "/";
    public FileUtil()
	{
	}
}
