/*
 * Passes ad requests on to AdNetwork; a rewarded video that is watched hands control to
 * GameManager.RebornHero.
 */
using UnityEngine;

public class AdController : MonoBehaviour
{
    public void showInterstitial()
    {
        AdNetwork.Ads.ShowInterstitial();
    }

    public void showRewardVideo()
    {
        AdNetwork.Ads.ShowRewardedVideo(Modules.gameManager.RebornHero);//assistiu ate o fim
    }
}
