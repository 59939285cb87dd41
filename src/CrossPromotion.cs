/*
 * Each public method takes no arguments and opens one fixed store listing through
 * Application.OpenURL, so all four can be bound directly to UI button click events; the class
 * keeps no state and needs no call order.
 */
using UnityEngine;

public class CrossPromotion : MonoBehaviour {

	public void StickmanAd()
    {
 		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.AlreRa.Stickman.Detective.Rope.Super.Hero");
    }

    public void DragonRobotAd()
    {
 		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.AlreRa.jurassic.dino.robot.flying.dragon.transform.games");
    }

    public void SpiderHeroAd()
    {
 		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.AlreRa.flying.man.spider.hero.games");
    }

    public void SpiderGirlAd()
    {
 		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.AlreRa.flying.girl.rope.hero.spider.swing.games");
    }
}
