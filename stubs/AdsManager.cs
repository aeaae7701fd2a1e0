// Stand-in for the ad network's manager, which is not to be had here: a rewarded video counts as
// watched to its end at once, and the reward callback runs.
using System;

public class AdsManager
{
    public static AdsManager Instance = new AdsManager();

    public void ShowRewardedVideo(Action onWatched)
    {
        onWatched();
    }
}
