/*
 * Requests two banner sizes on Awake, then in Start shows a bottom banner only if the ad SDK
 * reports one ready.
 */
using UnityEngine;
using Tapdaq;

public class Banner : MonoBehaviour {

    void Awake()
    {
        AdManager.RequestBanner(TDMBannerSize.LEADERBOARD);
        AdManager.RequestBanner(TDMBannerSize.STANDARD);
    }

    // Use this for initialization
    void Start () {
        if (AdManager.IsBannerReady()) {
            AdManager.ShowBanner(TDBannerPosition.BOTTOM);
        }
    }
}
