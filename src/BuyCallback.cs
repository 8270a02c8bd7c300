/*
 * Shows the result of store purchases in a popup. On a successful remove-ads purchase it also
 * turns ads off and runs an optional completion callback. The language check picks English or
 * Chinese text, and the popup appears when the text's parent object is activated.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

//商店购买成功逻辑
public delegate void BuyComplete();

public class BuyCallback : CommonUI {

	public Text popUp;
    public static BuyCallback instance { get; private set; }
    private BuyComplete buyCompleteCallBack = null;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// If ads were already removed at launch, the callback fires here, but only if SetBuyComplete
    /// ran before this Start.
    /// </summary>
    void Start()
    {
        //第一次启动需要回复购买
        if (AdsManager.instance.ad_removed == true)
        {
            if (buyCompleteCallBack != null)
                buyCompleteCallBack();
        }
    }


    public void SetBuyComplete(BuyComplete callback)
    {
        buyCompleteCallBack = callback;
    }

	public void remove_ads_success()
	{
        // Banner removal comes before SaveAdRemove because RemoveADBanner returns early once
        // ad_removed is true.
        AdsManager.instance.RemoveADBanner();
        AdsManager.instance.SaveAdRemove();

        if (buyCompleteCallBack != null)
        {
            Debug.Log("--buy complete callback not null");
            buyCompleteCallBack();
        }
        else
        {
            Debug.Log("--buy complete callback null");
        }
		if (Common.instance.isChineseLanguge () == 0) {
			popUp.text = "Success!";
		} else {
			popUp.text = "成功！";
		}

		popUp.transform.parent.gameObject.SetActive (true);
	}

	public void remove_ads_fail()
	{
		if (Common.instance.isChineseLanguge () == 0) {
			popUp.text = "Fail!";
		} else {
			popUp.text = "失败！";
		}
		
		popUp.transform.parent.gameObject.SetActive (true);
	}

	public void BuySuccess()
	{
		if (Common.instance.isChineseLanguge () == 0) {
			popUp.text = "Success!";
		} else {
			popUp.text = "成功！";
		}
		
		popUp.transform.parent.gameObject.SetActive (true);
	}

	public void BuyFail()
	{
        // A failed purchase shows the same popup as a failed ad removal.
        remove_ads_fail();
	}

}
