// Stand-in for the Android pay SDK com.payfunc.paysdk.PayCall (not to be had here): each call prints one line
// with its name and arguments; a charge is answered unpaid ("0,payid,payStr") unless a test sets mPaid.
using System;
using UnityEngine;
using com.unity3d.player;

namespace com.payfunc.paysdk
{
    public static class PayCall
    {
        // 只有测试自己可以设置
        public static bool mPaid;
        private static string mHandleName;

        public static void onCreate(AndroidJavaObject activity)
        {
            Console.WriteLine("PayCall.onCreate()");
        }

        public static void setHandleName(string name)
        {
            Console.WriteLine("PayCall.setHandleName(" + name + ")");
            mHandleName = name;
        }

        public static void doCharge(int payid, string payStr)
        {
            Console.WriteLine("PayCall.doCharge(" + payid + ", " + payStr + ")");
            UnityPlayer.UnitySendMessage(mHandleName, "handleResult", (mPaid ? "1," : "0,") + payid + "," + payStr);
        }
    }
}
