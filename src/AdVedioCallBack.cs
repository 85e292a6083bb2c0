/*
 * Turns native video-ad results into game callbacks and schedules full-screen ads after a delay.
 * The instance sets itself as Instance in Awake and persists across scenes. Each handleResult call
 * clears both stored callbacks, so a callback must be set again before every video. When both
 * forms are set, only the ShowResult one runs. LateUpdate checks every frame for a tap on the
 * native video icon, then starts video "14" and registers VideoCallBack, which grants 1000 gold
 * and shows a reward message.
 */
using UnityEngine;
using System.Collections;
using I2.Loc;
using System;
using UnityEngine.Advertisements;

public class AdVedioCallBack : MonoBehaviour
{

    private Action callback;

    private Action<ShowResult> callback_ShowResult;

    private static AdVedioCallBack mInstance;

    public static AdVedioCallBack Instance
    {
        get
        {
            return mInstance;
        }
    }

    void Awake()
    {
        Debug.Log("+++AdVedioCallBack Awake: ");
        mInstance = this;
        GameObject.DontDestroyOnLoad(this.gameObject);
    }

    public void handleResult(string result)
    {
        Debug.Log("+++AdVedioCallBack handleResult: " + result);
        if (!string.IsNullOrEmpty(result))
        {
            // int.Parse throws on non-numeric text; only the value 1 triggers a callback, and any
            // other value just clears them.
            int resultInt = int.Parse(result);
            if (resultInt == 1)
            {
                Debug.Log("+++AdVedioCallBack");
                if (null != callback_ShowResult)
                {
                    callback_ShowResult(ShowResult.Finished);
                }
                else
                {
                    if (null != callback)
                    {
                        callback();
                    }
                }
            }
        }
        callback = null;
        callback_ShowResult = null;
    }

    public void SetCallback(Action action)
    {
        callback = action;
    }

    public void SetCallback(Action<ShowResult> action)
    {
        callback_ShowResult = action;
    }

    IEnumerator IEShowDelay(string adNumber)
    {
        Debug.Log("+++ IEnumerator IEShowDelay()");
        float val = 0;
        // Ad "11" waits 5 seconds and any other ad waits 0.3 seconds; real time is used, so a zero
        // Time.timeScale does not stretch the wait.
        if (adNumber == "11")
        {
            val = 5f;
        }
        else
        {
            val = 0.3f;
        }
        float time = Time.realtimeSinceStartup + val;
        while (Time.realtimeSinceStartup < time)
        {
            yield return 0;
        }
        Evledex4Unity.Instance.ShowFullScreenAd(adNumber);
        Debug.Log("+++ Show Delay Ad after " + val + " seconds");
    }

    /// <summary>
    /// 延迟展示全屏广告
    /// </summary>
    /// <param name="adNumber">参数</param>
    public void ShowDelayFullScreen(string adNumber)
    {
        //是否取消暂停广告
        CancelPauseAd();

        Debug.Log("+++ void ShowDelayFullScreen(string adNumber)");
        // Starting the coroutine by name lets CancelPauseAd stop it with the same string, and the
        // cancel call just before means only the latest request shows its ad.
        StartCoroutine("IEShowDelay", adNumber);
    }

    public void CancelPauseAd()
    {
        Debug.Log("+++ void CancelPauseAd()");
        StopCoroutine("IEShowDelay");
    }

    public void LateUpdate()
    {
        if (Evledex4Unity.Instance.CheckInVideoIconArea())
        {
            Evledex4Unity.Instance.ShowVideoAd("14");
            // The callback is stored after the native video call and is consumed by the next
            // handleResult.
            SetCallback(VideoCallBack);
        }
    }

    public void VideoCallBack()
    {
     
        //You got 1000 gold coins. Thank you!
        string[] str = { ScriptLocalization.Get("You got"), " <color=", "white", "><size=40>", "1000", "</size></color> ", ScriptLocalization.Get("gold coins. Thank you!") };
        GameObject.FindObjectOfType<MainMenuUiMessageBox>().ShowMessageBox(ScriptLocalization.Get("REWARD"),
            string.Concat(str), MainMenuUiMessageBoxType.One_Button,null,null);

        // This amount must match the "1000" written into the message above; change both together.
        GameObject.FindObjectOfType<CurrencyBehaviour>().AddCurrency(CurrencyType.Gold, 1000);

    }
}
