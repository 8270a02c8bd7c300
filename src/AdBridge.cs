/*
 * Single shared gateway to per-network ad calls, created on first access and never replaced. Only
 * the Chartboost members call into an SDK, all at the HomeScreen location. The readiness checks
 * for the other networks return true. AdsManager calls the Init methods once when it is
 * constructed.
 */
using UnityEngine;
using admob;

public class AdBridge {
	
	private static AdBridge bridgeInstance = null;
	private AdBridge(){}
	/// <summary>
	/// Creates the one instance on the first read; every later read returns that same object.
	/// </summary>
	public static AdBridge instance {
		get {
			if(bridgeInstance == null)
			{
				bridgeInstance = new AdBridge();
			}
			return bridgeInstance;
		}
	}

	public void Init_AD_Baidu(){
	}
	
	public void Init_AD_GDT(){
	}

	public void Init_AD_Chartboost(){

	}
	
	public void Init_AD_Vungle(){

	}

	public void Init_ApplovInter()
	{
	}

	public void Show_Banner_GDT(int y_offset,float alpha){
	}
	
	public void Show_Inter_GDT(){
	}
	
	public void Remove_Banner_GDT(){
	}
	
	public void Show_Banner_Baidu(int y_offset,float alpha){
	}
	public void Show_Inter_Baidu(){
	}
	public void Remove_Banner_Baidu(){
	}

	//1 cn 0 en
	public int isChineseLanguge()
	{
        return 1;
	}
	
	/// <summary>
	/// Returns true without consulting any SDK, so any caller that gates on it goes ahead.
	/// </summary>
	public bool _baiduInterReady()
	{
         return true;
	}
	
	public bool _gdtInterReady()
	{
		 return true;
	}

	public bool VungleReady()
	{
		 return true;
	}

	public bool _ApplovInterReady()
	{
		 return true;
	}

	public void ShowVungle()
	{
		
	}

	public void ShowApplovInter()
	{
		
	}


	
	public bool ChartboostVideoReady()
	{
		// Requests caching only when nothing is cached, then asks the SDK again, so the result is
		// what it reports right after the request. A false answer can be polled again later.
		if(!ChartboostSDK.Chartboost.hasRewardedVideo(ChartboostSDK.CBLocation.HomeScreen))
		{
				ChartboostSDK.Chartboost.cacheRewardedVideo(ChartboostSDK.CBLocation.HomeScreen);
		}
		return ChartboostSDK.Chartboost.hasRewardedVideo(ChartboostSDK.CBLocation.HomeScreen);
	}

	public void ShowChartboostVideo()
	{
		ChartboostSDK.Chartboost.showRewardedVideo(ChartboostSDK.CBLocation.HomeScreen);
	}

	/// <summary>
	/// Follows the same check, cache and recheck sequence as ChartboostVideoReady, for
	/// interstitials.
	/// </summary>
	public bool ChartboostInterReady()
	{
		if(!ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.HomeScreen))
		{
			ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.HomeScreen);
		}
		return ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.HomeScreen);
	}

	public void ShowChartboostInter()
	{
		ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.HomeScreen);
	}
	/// <summary>
	/// Requests an interstitial cache whether or not one is already held.
	/// </summary>
	public void ChartboostCacheInter(){
		ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.HomeScreen);
	}

	public int DeviceBannerSizeWidth()
	{
		return 0;
	}

}
