using UnityEngine;

/// <summary>
/// Unlock state of LockIcons. An icon is unlocked when its id was saved, or when the full bundle
/// or the pack covering it was bought: the levels pack for a level lock (an icon with a
/// controller), the decorations pack for an item lock.
/// </summary>
public class UnlockManager
{
    public static UnlockManager instance = new UnlockManager();

    public bool GetSideIconUnlockStatus(LockIcon icon)
    {
        // LockIcon asks every frame, so the saved flag is read first and the store ids only while
        // the icon is still locked.
        if (PlayerPrefs.GetInt(icon.id, 0) != 0)
        {
            return true;
        }
        string pack = icon.controller != null ? GameConfigs.IAP_ITEM_LEVELS_KEY : GameConfigs.IAP_ITEM_DECORATION_KEY;
        return IsBought(GameConfigs.IAP_ITEM_ALL_KEY) || IsBought(pack);
    }

    /// <summary>
    /// The icon is LockIcon.CurrentClickItem, which is null until an icon was clicked.
    /// </summary>
    public void SaveSideIconUnlock(LockIcon icon)
    {
        if (icon == null)
        {
            return;
        }
        PlayerPrefs.SetInt(icon.id, 1);
        PlayerPrefs.Save();
    }

    // Same flag IapManager stores on a purchase.
    bool IsBought(string key)
    {
        return PlayerPrefs.GetInt(GameConfigs.GetIAPID(key), 0) != 0;
    }
}
