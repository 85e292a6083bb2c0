/*
 * Shows a message box only as a log line of type, title and message, and never calls the OK or
 * cancel callback.
 */
using UnityEngine;
using System;

public enum MainMenuUiMessageBoxType
{
    One_Button
}

public class MainMenuUiMessageBox : MonoBehaviour
{
    /// <summary>
    /// 显示消息框
    /// </summary>
    public void ShowMessageBox(string title, string message, MainMenuUiMessageBoxType type, Action onOk, Action onCancel)
    {
        Debug.Log("+++ ShowMessageBox " + type + ": " + title + ": " + message);
    }
}
