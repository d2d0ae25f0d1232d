/// <summary>
/// isNeedAd opens the mini store; isNeedVideo unlocks through a rewarded interstitial.
/// </summary>
public enum LockType
{
    isNeedAd,
    isNeedVideo
}
