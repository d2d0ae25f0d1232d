/*
 * Singleton holding session state: the selected face and clothing item indices, six level-unlock
 * flags, and the finished flag. SetMaxLevel records progress in GameData and reopens every level
 * up to the one reached. Reset clears the selections and returns progress to the first level only.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManager : Singleton<GameManager> {
    [HideInInspector]
    public  List<bool> levelClick;

    [HideInInspector]
    public  int eyeLashIndex ;
    [HideInInspector]
    public  int eyeFigureIndex ;
    [HideInInspector]
    public  int lipColorIndex ;
    [HideInInspector]
    public  int lipFigureIndex ;
    [HideInInspector]
    public  int lipStyleIndex ;
    [HideInInspector]
    public  int blusherIndex ;
    [HideInInspector]
    public  Texture eyeshadowTexture ;
    [HideInInspector]
    public  bool light;

    [HideInInspector]
    public  int dressUpIndex ;
    [HideInInspector]
    public  int dressDownIndex ;
    [HideInInspector]
    public  int dressIndex ;
    [HideInInspector]
    public  int shoesIndex ;
    [HideInInspector]
    public  int bagIndex;
    [HideInInspector]
    public  int curArrowIndex;
    [HideInInspector]
    public int newLevelIndex;
    public bool gameFinish;

    public bool HomeTOMap;

    private GameManager() {
        // Starts with six levels and only the first one open.
        List<bool> temp = new List<bool>();

        temp.Add(true);
        temp.Add(false);
        temp.Add(false);
        temp.Add(false);
        temp.Add(false);
        temp.Add(false);
        levelClick = temp;
        HomeTOMap = true;
        ResetDress();
        gameFinish = false;
        HomeTOMap = true;
        light = false;
        newLevelIndex = 0;
	}

    private void ResetDress() {
        eyeLashIndex = 0;
        eyeFigureIndex = 0;
        lipColorIndex = 0;
        lipFigureIndex = 0;
        lipStyleIndex = 0;
        blusherIndex = 0;
        dressUpIndex = 0;
        dressDownIndex = 0;
        dressIndex = 0;
        shoesIndex = 0;
        bagIndex = 0;
        eyeshadowTexture = null;
        // The only selection reset to 1 rather than 0.
        curArrowIndex = 1;
    }
    public void Reset() {

        ResetDress();
        
        light = false;
        // Progress in GameData and the click flags are both returned to level 0 so they stay in
        // step.
        GameData.Instance.setMaxAvailableId(0);
        SetLevelClickState(0);
        gameFinish = false;
        curArrowIndex = 1;
        newLevelIndex = 0;
    }

    public void SetLevelClickState(int level) {
        
        // Example: level 2 with six flags gives true, true, true, false, false, false. A negative
        // level closes all of them, and a level past the end opens all of them.
        for (int i = 0; i < levelClick.Count; i++)
        {
            if (i <= level)
                levelClick[i] = true;
            else
                levelClick[i] = false;
        }
    }

    public void SetMaxLevel(int levelId)
    {
        int oldMaxLevel = GameData.Instance.MaxAvailableId;
        // Only a level at or above the stored maximum counts as progress. With maximum 3,
        // finishing 2 sets newLevelIndex to 0, while finishing 3 sets it to 3 again.
        if (levelId >= oldMaxLevel)
        {
            newLevelIndex = levelId;
            GameData.Instance.setMaxAvailableId(levelId);
            SetLevelClickState(levelId);
            // Level 6 lies past the last flag, so every flag turns true and the game is marked
            // finished.
            if (levelId == 6)
            {
                gameFinish = true;
            }
        }
        else
        {
            newLevelIndex = 0;
        }
    }

    public static float AdAreaHeight
    {
        get
        {
            // Reserves 100 units for the ad banner unless ads were removed by a purchase.
            return PluginManager.Instance.IsAdRemovedByIAP ? 0 : 100;
        }
    }
}
