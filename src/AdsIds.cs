/// <summary>
/// Holds compile-time string constants for ad unit ids and other identifiers; Ads copies the banner
/// and interstitial ids into its own constants and passes the reward id on every rewarded video
/// load.
/// </summary>
public class AdsIds
{
	public const string admobBannerId = "YOUR_ADMOB_BANNER_ID";
	public const string admobFullId = "YOUR_ADMOB_INTERSTITIAL_ID";
	public const string admobRewardId = "YOUR_ADMOB_REWARD_ID";

    public const string unityId = "YOUR_UNITY_ADS_GAME_ID";
    
	public const string chartboostAppId = "YOUR_CHARTBOOST_APP_ID";
	public const string chartboostAppSign = "YOUR_CHARTBOOST_APP_SIGNATURE";

	public const string game2 = "com.mountain.sniper.shooting.war.example";//mountain2
	public const string game1 = "com.mountain.sniper.battlefront.example";//mountain 1
	public const string game3 = "com.traffic.sniper.shooting.example";//traffic
	public const string game4 = "com.counter.terrorism.shooting.war.example";//terrorist
}
