using UnityEngine;
using System;

public enum MainMenuUiMessageBoxType
{
    One_Button
}

public class MainMenuUiMessageBox : MonoBehaviour
{
    public string mTitle;
    public string mMessage;

    /// <summary>
    /// 显示消息框
    /// </summary>
    public void ShowMessageBox(string title, string message, MainMenuUiMessageBoxType type, Action onOk, Action onCancel)
    {
        mTitle = title;
        mMessage = message;
        Debug.Log("+++ ShowMessageBox " + type + ": " + title + ": " + message);
    }
}
