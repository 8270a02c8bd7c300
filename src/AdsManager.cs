/*
 * Decides whether, where and which ads show, on top of AdBridge, AdMob and Chartboost. The single
 * instance is built on first access: its constructor loads the persisted ad-removed flag from
 * PlayerPrefs and, unless ads were removed, initialises each network through AdBridge. Banners are
 * held back until more than WAIT_BANNER_TIME seconds after StartBannerTime, then BannerActiveCheck
 * shows them once. Interstitials are gated by IsInterADEnable's roll against R_inter and picked by
 * ShowADInter. Every show or remove path except LoadADInter returns early once ads are removed.
 */
using UnityEngine;
using System;

/// <summary>
/// Values double as indices into banner_dist_cn in GenBannerCN.
/// </summary>
public enum AdBannerType{
	AD_BANNER_BAIDU		= 0,
	AD_BANNER_GDT		= 1,  //不用了
	AD_BANNER_ADMOB		= 2,  //国外adsManager不用自己判断国家
}

/// <summary>
/// Values 0..4 index inter_dist_cn and inter_dist_en, and GenInterCN and GenInterEN loop over
/// exactly these five by casting the loop index.
/// </summary>
public enum AdInterType{
	AD_INTER_BAIDU 		= 0,
	AD_INTER_GDT 		= 1,   //不用了
	AD_INTER_ADMOB		= 2,
	AD_INTER_CHARTBOOST	= 3,
	AD_INTER_APPLOVIN   = 4
}

public enum AdPlatfomName{
	AD_PLATFORM_BAIDU	= 0,
	AD_PLATFORM_GDT		= 1,
	AD_PLATFORM_ADMOB	= 2,
}


public class AdsManager {

        //三个绑定变量
        public const int WAIT_BANNER_TIME = 5; 
        /// <summary>
        /// Becomes true the first time BannerActiveCheck shows the banner and stays true, so that
        /// check shows the banner at most once per instance.
        /// </summary>
        public bool bannerActive { get; private set; }
        private DateTime bannerStartTime;
		
		public const string AD_REMOVED = "AdRemoved";	
		/// <summary>
		/// Mirrors the AD_REMOVED PlayerPrefs key, where any stored value above 0 counts as
		/// removed. SaveAdRemove sets it.
		/// </summary>
		public bool ad_removed = false;

		private AdBannerType currBanner;
		private AdInterType currInter;

		public int interAdsCnt;
		/// <summary>
		/// Show threshold on a 0..9999 scale, read by IsInterADEnable and reset to 0 after each
		/// passing roll.
		/// </summary>
		public float R_inter = 0.0f;
		public string interLog;

        public const int INTER_AD_STEP = 10;
        public const int INTER_AD_BOUNDARY_SCORE = 20;

        private string inter_ready_log;
        private string inter_gen_log;

        static AdsManager adsInstance = null;


        /// <summary>
        /// Weights indexed by AdBannerType; GenBannerCN reads only the first three entries.
        /// </summary>
        int[] banner_dist_cn = { 0, 0, 25,	0 };	//如果没有百度的可以注释掉,CN
        
        /// <summary>
        /// Weights indexed by AdInterType value, so index 2 is AD_INTER_ADMOB and index 3 is
        /// AD_INTER_CHARTBOOST.
        /// </summary>
        int[] inter_dist_cn = { 0, 0, 20,	20,0 };	//CN
        int[] inter_dist_en = { 0, 0,	20,	 20,0 };//不用了


        AdsManager() {
            bannerActive = false;
			
			// On the first run it writes 0 so the key exists; after that the stored value decides.
			if(!PlayerPrefs.HasKey(AD_REMOVED)){
				PlayerPrefs.SetInt(AD_REMOVED,0);
				ad_removed = false;
			}else{
				ad_removed = (PlayerPrefs.GetInt(AD_REMOVED)>0)?(true):(false);
			}
			// With ads removed, no network is initialised.
			if(ad_removed == true) return;

			AdBridge.instance.Init_AD_GDT();	
			AdBridge.instance.Init_AD_Baidu();	
			AdBridge.instance.Init_AD_Vungle();	

			AdBridge.instance.Init_AD_Chartboost();

			AdBridge.instance.Init_ApplovInter();
          
        }

        public static AdsManager instance {
            get {
                if (adsInstance == null) {
                    adsInstance = new AdsManager ();     
                    // Reading Common.instance right after construction forces the Common
                    // singleton, and its constructor, to be built along with this one.
                    Common c = Common.instance;                                      
                }
                return adsInstance;
            }
        }
        
		public void SaveAdRemove(){
			PlayerPrefs.SetInt(AD_REMOVED,1);
			ad_removed = true;
		}
        public void StartBannerTime() {
            bannerStartTime = DateTime.Now;
        }

        /// <summary>
        /// If StartBannerTime was never called, bannerStartTime keeps DateTime's default of year 1.
        /// The elapsed time is then huge, so the first call shows the banner at once.
        /// </summary>
        public void BannerActiveCheck(BannerAlign align) {
			if(ad_removed == true) return;
                if (!bannerActive) {
                    if (DateTime.Now.Subtract(bannerStartTime).TotalSeconds > WAIT_BANNER_TIME) { 
                        // Set before showing, so every later call skips past the timer check.
                        bannerActive = true;
                        ShowADBanner (align);
                    }
                }
        }


        public bool IsInterADEnable()
        {
            // Range with int bounds excludes the maximum, so the roll is 0..9999 and the test
            // passes for roll <= R_inter. R_inter 500 gives 501 passing values out of 10000, and
            // even R_inter 0 passes on a roll of 0.
            int rand_val = UnityEngine.Random.Range(0, 10000);
            interLog = "c-"+rand_val+":"+R_inter;
            if (rand_val <= R_inter)
            {
                Debug.LogFormat("show inter rand {0},R_inter {1}", rand_val, R_inter);
                // Resetting R_inter to 0 means that, until it is raised, only a roll of 0 passes.
                ResetInterADCnt();
                return true;
            }
            else {
                Debug.LogFormat("not show inter rand {0},R_inter {1}", rand_val, R_inter);
                return false;
            }
        }

		
		private void ResetInterADCnt(){
			R_inter = 0;
			interAdsCnt = 0;
		}

       
        private AdBannerType GenBannerCN() {
            int CNBannerType = 3;
            int[] val_seg = new int[CNBannerType];
            int val_add = 0;
            // Turns the first three weights into running totals, then picks the first total above
            // the roll. Weights 0, 0, 25 give totals 0, 0, 25 and a roll of 0..24.
            for (int i = 0; i < CNBannerType; i++)
            {
                val_add += banner_dist_cn[i];
                val_seg[i] = val_add; 
            }
            int rand_val = UnityEngine.Random.Range(0, val_add);
            Debug.LogFormat("banner rand ad = {0} val_add = {1}", rand_val, val_add);
            for (int i = 0; i < CNBannerType; i++)
            {
                if (rand_val < val_seg[i])
                {
                    Debug.LogFormat("banner gen ad type = {0}", (AdBannerType)i);
                    return (AdBannerType)i;
                }
            }
            // Reached only when no running total exceeds the roll, for example when all three
            // weights are 0.
            return AdBannerType.AD_BANNER_ADMOB;
        }

        /// <summary>
        /// Every case, default included, reports ready, so the pickers below treat all five
        /// interstitial types as available.
        /// </summary>
        private bool InterReady(AdInterType ad) {
            switch (ad)
            {
                case AdInterType.AD_INTER_BAIDU:
                    return true;
                case AdInterType.AD_INTER_GDT:
                    return true;
                case AdInterType.AD_INTER_ADMOB:
                    return true;
                case AdInterType.AD_INTER_CHARTBOOST:
                    return true;
                case AdInterType.AD_INTER_APPLOVIN:
                    return true;
                default:
                    return true;
            
            }
        }

        /// <summary>
        /// Weighted pick among the ready interstitial types. Ready indices go into dist_arr, their
        /// weights become running totals, and the first total above the roll wins. With weights 0,
        /// 0, 20, 20, 0 all ready, the totals are 0, 0, 20, 40, 40 and the roll is 0..39. A roll of
        /// 0 to 19 picks AD_INTER_ADMOB and 20 to 39 picks AD_INTER_CHARTBOOST, so zero-weight
        /// types never win.
        /// </summary>
        private AdInterType GenInterCN()
        {
            int CNInterType = 5;
            int[] val_seg = new int[CNInterType];
            int val_add = 0;
            int[] dist_arr = new int[CNInterType]; //保存可用的随机数 
            int arr_c = 0;
            // Rebuilt on each call as one '1' or '0' per type in enum order, such as '11111';
            // InterLog returns it.
            inter_ready_log = String.Empty;
            for (int i = 0; i < CNInterType; i++)
            {
                if (InterReady((AdInterType)i))
                {               
                    dist_arr[arr_c++] = i;
                    inter_ready_log += "1";
                }
                else
                {
                    Debug.LogFormat("{0} NOT READY!",(AdInterType)i);
                    inter_ready_log += "0";
                }
            }
            Debug.LogFormat("ready count = {0}", arr_c);
            for (int i = 0; i < arr_c; i++)
            {
                val_add += inter_dist_cn[dist_arr[i]];
                val_seg[i] = val_add; 
            }
            int rand_val = UnityEngine.Random.Range(0, val_add);
            Debug.LogFormat("inter rand ad = {0} val_add = {1}", rand_val, val_add);
            for (int i = 0; i < arr_c; i++)
            {
                if (rand_val < val_seg[i] && dist_arr[i]<CNInterType)
                {
                    Debug.LogFormat("inter gen ad type = {0}", (AdInterType)dist_arr[i]);
                    return (AdInterType)dist_arr[i];
                }
            }
            // Fallback for when no running total exceeds the roll.
            return AdInterType.AD_INTER_ADMOB;
        }

        /// <summary>
        /// Follows the same procedure as GenInterCN but weights by inter_dist_en, which holds the
        /// same values.
        /// </summary>
        private AdInterType GenInterEN() {

            int EnInterType = 5;
            int[] val_seg = new int[EnInterType];
            int val_add = 0;
            int[] dist_arr = new int[EnInterType]; //保存可用的随机数 
            int arr_c = 0;
            inter_ready_log = String.Empty;
            for (int i = 0; i < EnInterType; i++)
            {
                if (InterReady((AdInterType)i))
                {
                    dist_arr[arr_c++] = i;
                    inter_ready_log += "1";
                }
                else
                {
                    Debug.LogFormat("{0} NOT READY!", (AdInterType)i);
                    inter_ready_log += "0";
                }
            }
            Debug.LogFormat("ready count = {0}", arr_c);
            for (int i = 0; i < arr_c; i++)
            {
                val_add += inter_dist_en[dist_arr[i]];
                val_seg[i] = val_add;  
            }
            int rand_val = UnityEngine.Random.Range(0, val_add);
            Debug.LogFormat("inter rand ad = {0} val_add = {1}", rand_val, val_add);
            for (int i = 0; i < arr_c; i++)
            {
                if (rand_val < val_seg[i] && dist_arr[i] < EnInterType)
                {
                    Debug.LogFormat("inter gen ad type = {0}", (AdInterType)dist_arr[i]);
                    return (AdInterType)dist_arr[i];
                }
            }
            return AdInterType.AD_INTER_ADMOB;
        }


        public void ShowADBanner(BannerAlign align) {

			if(ad_removed == true) return;
            int offset = 0;
            // Only BOTTOM_Y_15 changes the offset, to -15; every other alignment keeps 0.
            if (align == BannerAlign.BOTTOM_Y_0)
                offset = 0;
            else if (align == BannerAlign.BOTTOM_Y_15)
                offset = -15;

            Debug.LogFormat("--screen width {0}", Screen.width);
			// The banner spans the screen width, is 50 high and sits at bottom centre. The name
			// defaultBanner is what RemoveADBanner removes.
			admob.Admob.Instance().showBannerRelative(new admob.AdSize(Screen.width,50),admob.AdPosition.BOTTOM_CENTER,offset,"defaultBanner");
        }

       //全国际插屏 真对海外广告
        public void ShowADInter() {
			if (ad_removed == true) return;

            // Coin flip: rolls 0..49 out of 0..99 go to Chartboost and the rest to AdMob.
            int rand_val = UnityEngine.Random.Range(0, 100);
            if (rand_val < 50)
            {
                if(ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.HomeScreen)){
                    Debug.Log ("chartboost inter ready");
                }else{
                    Debug.Log ("chartboost inter NOT ready");
                    ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.HomeScreen);
                }
                // The interstitial is shown whether or not the check above found one cached; when
                // none was cached, a cache request is made first.
                ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.HomeScreen);
            }
            else
            {
                admob.Admob ad = admob.Admob.Instance();
                if(ad.isInterstitialReady()){
                    Debug.Log ("admob inter ready to show!");
                    ad.showInterstitial();
                }else{
                    Debug.Log ("admob inter ready to load!");
                    ad.loadInterstitial();
                }
            }
        }

        /// <summary>
        /// Unlike the show paths, it does not check ad_removed.
        /// </summary>
        public void LoadADInter() {
			admob.Admob.Instance().loadInterstitial();
        }

        /// <summary>
        /// Removes the Baidu, GDT and AdMob banners. It must run before SaveAdRemove, because once
        /// ad_removed is true the guard below returns early.
        /// </summary>
        public void RemoveADBanner() {

			if(ad_removed == true) return;

            //百度
                AdBridge.instance.Remove_Banner_Baidu();
            //GDT
                AdBridge.instance.Remove_Banner_GDT();
				admob.Admob.Instance().removeBanner("defaultBanner");
        }

        /// <summary>
        /// Joins the ready log from the last pick and inter_gen_log with a colon between them.
        /// </summary>
        public string InterLog()
        {
            return inter_ready_log + ":" + inter_gen_log;
        }

    }
