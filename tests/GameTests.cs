/*
 * xUnit tests drive the game's ad and pay code the way the example host does. Each action runs,
 * then PlayerLoop.Frame repeats until no coroutine or queued SDK message is left, and the captured
 * console text is checked. The static constructor builds the scene once and keeps the output of
 * its first call for the start-up test. Tests that change NoAds or PayCall.mPaid set them back
 * afterwards.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using com.payfunc.paysdk;
using Xunit;

// One class: the scene, PlayerPrefs and Evledex4Unity.Instance are static.
public class GameTests
{
    private static readonly string mStartup;

    static GameTests()
    {
        new GameObject().AddComponent<MainMenuUiMessageBox>();
        new GameObject().AddComponent<CurrencyBehaviour>();
        // mStartup holds everything printed while this call and its frames run, and the first test
        // looks in it for the SDK start-up lines.
        mStartup = Run(() => Evledex4Unity.Instance.CloseBanner());
    }

    // 像宿主一样：执行一行，然后运行帧直到没有待处理的
    private static string Run(Action action)
    {
        StringWriter output = new StringWriter();
        // Output stays redirected to this writer, so each Run returns only what its own action and
        // frames printed, stub and Debug.Log lines included.
        Console.SetOut(output);
        action();
        while (PlayerLoop.Frame())
        {
        }
        return output.ToString();
    }

    private static string Touch(float x, float y)
    {
        // The touch is added before any frame runs, so the first Frame sees it and then clears it.
        return Run(() => Input.mTouches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2 { x = x, y = y } }));
    }

    [Fact]
    public void StartUpStartsBothSdksAndTheCallbackObjects()
    {
        Assert.Contains("UnityCall.init()", mStartup);
        Assert.Contains("UnityCall.setHandleName(AdVedioCallBack)", mStartup);
        Assert.Contains("PayCall.onCreate()", mStartup);
        Assert.Contains("PayCall.setHandleName(PayCallback)", mStartup);
        Assert.Same(AdVedioCallBack.Instance, GameObject.FindObjectOfType<AdVedioCallBack>());
        Assert.Equal("PayCallback", AdPayCallback.Instance.gameObject.name);
    }

    [Fact]
    public void FullScreenAdReachesTheSdkUnlessNoAds()
    {
        Assert.Contains("UnityCall.showFullAd(5)", Run(() => Evledex4Unity.Instance.ShowFullScreenAd("5")));
        PlayerPrefs.SetInt("NoAds", 1);
        string output = Run(() =>
        {
            Evledex4Unity.Instance.ShowFullScreenAd("5");
            Evledex4Unity.Instance.ShowBanner("top");
        });
        PlayerPrefs.SetInt("NoAds", 0);
        // With NoAds at 1, neither the full-screen ad nor the banner may print anything.
        Assert.Equal("", output);
    }

    [Fact]
    public void DelayedFullScreenAdWaitsAndCanBeCancelled()
    {
        float start = Time.realtimeSinceStartup;
        Assert.Contains("UnityCall.showFullAd(3)", Run(() => AdVedioCallBack.Instance.ShowDelayFullScreen("3")));
        // Run blocks while the frames run, so the measured real time covers the coroutine's wait
        // of at least 0.3 seconds.
        Assert.True(Time.realtimeSinceStartup - start >= 0.3f);
        Assert.DoesNotContain("showFullAd", Run(() =>
        {
            AdVedioCallBack.Instance.ShowDelayFullScreen("3");
            // Cancelling in the same action, before any frame, must keep the delayed ad from
            // reaching the SDK.
            AdVedioCallBack.Instance.CancelPauseAd();
        }));
    }

    [Fact]
    public void VideoAdAnswerRunsTheCallbackSetAfterIt()
    {
        ShowResult result = ShowResult.Failed;
        Run(() =>
        {
            Evledex4Unity.Instance.ShowVideoAd("7");
            // The callback is set after ShowVideoAd yet still runs, because the stub's "1" answer
            // is queued and delivered only on the next frame.
            AdVedioCallBack.Instance.SetCallback(r => result = r);
        });
        Assert.Equal(ShowResult.Finished, result);
        bool called = false;
        result = ShowResult.Failed;
        AdVedioCallBack.Instance.SetCallback(() => called = true);
        AdVedioCallBack.Instance.SetCallback(r => result = r);
        // The call goes straight in with no frame, and the plain callback set first must not run
        // on the answer "0".
        AdVedioCallBack.Instance.handleResult("0");
        Assert.False(called);
        Assert.Equal(ShowResult.Failed, result);
    }

    [Fact]
    public void TouchOnVideoIconRewardsGold()
    {
        int gold = PlayerPrefs.GetInt("Gold", 0);
        Run(() => Evledex4Unity.Instance.ShowVideoIcon());
        // The point 500,500 must fall outside the rectangle that checkVideoIconClick tests, and
        // 100,50 inside it.
        Assert.DoesNotContain("showVideo", Touch(500, 500));
        string output = Touch(100, 50);
        Assert.Contains("UnityCall.showVideo(14)", output);
        Assert.Contains("REWARD: You got <color=white><size=40>1000", output);
        // Gold is compared with its value at the start, so gold added earlier doesn't matter.
        Assert.Equal(gold + 1000, PlayerPrefs.GetInt("Gold", 0));
        Run(() => Evledex4Unity.Instance.HiddenVideoIcon());
        Assert.DoesNotContain("showVideo", Touch(100, 50));
    }

    [Fact]
    public void PayChargesTheSkuIndexAndOnlyAPaidChargeCallsBack()
    {
        string paid = null;
        string output = Run(() =>
        {
            AdPayCallback.Instance.SetCallback(sku => paid = sku);
            Evledex4Unity.Instance.Pay("gcpack_2");
        });
        // The sku gcpack_2 is expected to be charged as index 1, and the unpaid "0,…" answer must
        // not reach the callback.
        Assert.Contains("PayCall.doCharge(1, gcpack_2)", output);
        Assert.Null(paid);
        // The stub now answers "1,payid,payStr", and the finally block restores the unpaid,
        // ad-showing state for later tests.
        PayCall.mPaid = true;
        try
        {
            Run(() =>
            {
                AdPayCallback.Instance.SetCallback(sku => paid = sku);
                Evledex4Unity.Instance.Pay("gcpack_2");
            });
            Assert.Equal("gcpack_2", paid);
            // A paid charge is expected to switch ads off.
            Assert.DoesNotContain("showFullAd", Run(() => Evledex4Unity.Instance.ShowFullScreenAd("5")));
        }
        finally
        {
            PayCall.mPaid = false;
            PlayerPrefs.SetInt("NoAds", 0);
        }
    }

    [Fact]
    public void SetPriceFindsTheSkuPrice()
    {
        Assert.Equal("$9.93", Evledex4Unity.Instance.SetPrice("gcpack_3"));
        Assert.Equal("Can't Buy", Evledex4Unity.Instance.SetPrice("gcpack_9"));
    }

    [Fact]
    public void DialogsReachTheSdk()
    {
        // The reward dialog is expected to show the amounts doubled, 10 and 5 becoming 20 and 10.
        Assert.Contains("Gold: 20, Cash: 10", Run(() => Evledex4Unity.Instance.ShowVideoRewardDlg(10, 5)));
        Assert.Contains("UnityCall.shareFb()", Run(() => Evledex4Unity.Instance.ShareFb()));
        Assert.Contains("UnityCall.showExitDialog(Are you sure exit game?)", Run(() => Evledex4Unity.Instance.ExitGame()));
    }
}
