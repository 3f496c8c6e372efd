// Stand-in for the game's ad service: no ad network can be reached here, so each call prints one
// line naming the ad asked for.
using System;

public class AdsManager {
    public static AdsManager Instance { get; } = new AdsManager();

    static void Show(string ad) => Console.WriteLine("ad: " + ad);

    public void nativeaddLarge() => Show("large native");
    public void Nativealargedestroy() => Show("large native closed");
    public void ShowInterstitial() => Show("interstitial");
    public void LevelCompleteee() => Show("level complete");
    public void LevelFailleddd() => Show("level failed");
    public void LevelPauseddd() => Show("level paused");
    public void LevelQuittt() => Show("quit");
    public void BackPressads() => Show("back pressed");

    /// <summary>No rewarded video can be had, so the store's network panel says so.</summary>
    public void Rewardedvideo() {
        Show("rewarded video");
        storescreen.Instance.NetworkPanel.SetActive(true);
    }
}
