// Stand-in for the Android ad SDK com.sdkcall.UnityCall (not to be had here): each call prints one line
// with its name and arguments; a video is always watched to the end and answered "1" to the handle.
using System;
using UnityEngine;
using com.unity3d.player;

namespace com.sdkcall
{
    public static class UnityCall
    {
        private static string mHandleName;
        private static bool mIconShown;
        private static int mIconX, mIconY, mIconW, mIconH;

        private static void Print(string name, params object[] args)
        {
            Console.WriteLine("UnityCall." + name + "(" + string.Join(", ", args) + ")");
        }

        public static void init(AndroidJavaObject activity)
        {
            Print("init");
        }

        public static void setHandleName(AndroidJavaObject activity, string name)
        {
            Print("setHandleName", name);
            mHandleName = name;
        }

        public static void shareFb(AndroidJavaObject activity)
        {
            Print("shareFb");
        }

        public static void showFullAd(AndroidJavaObject activity, string type)
        {
            Print("showFullAd", type);
        }

        public static void showVideo(AndroidJavaObject activity, string type)
        {
            Print("showVideo", type);
            UnityPlayer.UnitySendMessage(mHandleName, "handleResult", "1");
        }

        public static void showExitDialog(AndroidJavaObject activity, string message)
        {
            Print("showExitDialog", message);
        }

        public static void showAlertDialog(string message)
        {
            Print("showAlertDialog", message);
        }

        public static void showVideoIcon(string imgName, string position, int x, int y, int w, int h, bool animation)
        {
            Print("showVideoIcon", imgName, position, x, y, w, h, animation);
            mIconShown = true;
            mIconX = x;
            mIconY = y;
            mIconW = w;
            mIconH = h;
        }

        public static void hiddenVideoIcon()
        {
            Print("hiddenVideoIcon");
            mIconShown = false;
        }

        public static bool checkVideoIconClick(float x, float y)
        {
            Print("checkVideoIconClick", x, y);
            return mIconShown && x >= mIconX && x < mIconX + mIconW && y >= mIconY && y < mIconY + mIconH;
        }
    }
}
