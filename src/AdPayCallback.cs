/*
 * Receives purchase results as a comma-separated string, records a no-ads flag when a purchase
 * succeeds, and passes the third field to a one-shot callback. The single instance registers
 * itself as Instance in Awake and survives scene loads. Callers set a callback with SetCallback
 * before the result arrives, and handleResult clears it afterwards whatever the outcome.
 */
using UnityEngine;
using System;

public class AdPayCallback : MonoBehaviour
{

    private Action<string> callback_Str;

    private static AdPayCallback mInstance;

    public static AdPayCallback Instance
    {
        get
        {
            return mInstance;
        }
    }

    void Awake()
    {
        Debug.Log("+++AdPayCallback Awake: ");
        mInstance = this;
        GameObject.DontDestroyOnLoad(this.gameObject);
    }

    public void handleResult(string result)
    {
        Debug.Log("+++AdPayCallback handleResult: " + result);
        if (!string.IsNullOrEmpty(result))
        {
            //1,payid,payStr
            string[] mArr = result.Split(',');
            // Only status "1" counts as success, and indexes 1 and 2 must then exist or indexing
            // throws; for example "1,3,gcpack_4" gives pay id 3 and passes "gcpack_4" on.
            if (mArr[0].Equals("1"))
            {
                Debug.Log("+++AdPayCallback payid : " + mArr[1]);
                Debug.Log("+++AdPayCallback payStr : " + mArr[2]);
                CheckADFree(int.Parse(mArr[1]));
                if (null != callback_Str)
                {
                    callback_Str(mArr[2]);
                }
            }
        }
        callback_Str = null;
    }

    public void SetCallback(Action<string> action)
    {
        callback_Str = action;
    }

    public void CheckADFree(int payID)
    {
        // The pay id is ignored, so any successful purchase sets NoAds to 1, which makes
        // ShowBanner and ShowFullScreenAd return early.
        PlayerPrefs.SetInt("NoAds", 1);
    }
}
