/*
 * Keeps one int balance per currency in PlayerPrefs under the enum name, adds any amount, negative
 * ones too, and logs the new total.
 */
using UnityEngine;

public enum CurrencyType
{
    Gold
}

public class CurrencyBehaviour : MonoBehaviour
{
    /// <summary>
    /// 增加货币，余额保存在 PlayerPrefs 中
    /// </summary>
    public void AddCurrency(CurrencyType type, int amount)
    {
        int balance = PlayerPrefs.GetInt(type.ToString(), 0) + amount;
        PlayerPrefs.SetInt(type.ToString(), balance);
        Debug.Log("+++ AddCurrency " + type + ": " + amount + ", balance: " + balance);
    }
}
