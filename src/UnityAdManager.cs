/*
 * Wraps Unity Ads for one rewarded video placement. It initializes the SDK when that placement is
 * not yet ready, shows the video on request, and calls the stored callback only when the result is
 * Finished.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdManager : MonoBehaviour {
  private const string AndroidGameID = "YOUR_ANDROID_GAME_ID";
  private const string IOSGameID = "YOUR_IOS_GAME_ID";
  private const string RewardedVideoID = "rewardedVideo";

  private RewardedVideoFinishedDelegate m_onRewardedVideoFinihed = null;

  public float ReadyWaitSec = 1.0f;


  public void Initialize() {
    if (this.IsReady()) {
      return;
    }
    Advertisement.Initialize(UnityAdManager.AndroidGameID);
  }

  public bool IsReady() {
    return Advertisement.IsReady(UnityAdManager.RewardedVideoID);
  }

  public void ShowRewardedAd(RewardedVideoFinishedDelegate onRewardedVideoFinihed) {
    // 広告消去購入時は広告を流さない (入れておく事で 2重に広告が流れない)
    if (GVar.InApp.IsValid() && GVar.InApp.HasPurchased("ad_remove_all")) {
      // Returns before the callback is stored, so it is never invoked after ads have been removed
      // by purchase.
      return;
    }

    // Only the latest callback is kept, and a second request made before the first result replaces
    // it.
    m_onRewardedVideoFinihed = onRewardedVideoFinihed;

    if (Advertisement.IsReady(UnityAdManager.RewardedVideoID)) {
      ShowOptions options = new ShowOptions {
        resultCallback = this.HandleShowResult
      };
      Advertisement.Show(UnityAdManager.RewardedVideoID, options);

    }
    else {
      // When not ready, nothing is shown, and the callback stays stored without being called.
      Debug.Log(string.Format("{0} is not ready.", UnityAdManager.RewardedVideoID));
    }
  }

  private void HandleShowResult(ShowResult result) {
    switch (result) {
      case ShowResult.Finished:
        Debug.Log("The ad was successfully shown.");
        // Skipped and Failed results only log, so the reward runs for Finished alone.
        if (m_onRewardedVideoFinihed != null) {
          m_onRewardedVideoFinihed();
        }
        break;
      case ShowResult.Skipped:
        Debug.Log("The ad was skipped before reaching the end.");
        break;
      case ShowResult.Failed:
        Debug.LogError("The ad failed to be shown.");
        break;
    }
  }

}
