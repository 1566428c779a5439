/*
 * Provides static helpers for request signing, a persistent device id and input checks.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public class Util
{
    /// <summary>
    /// http请求的签名: uid与encrypt的MD5
    /// </summary>
    public static string CreatGameSign()
    {
        // Hashes uid followed by encrypt as UTF-8, then prints the 16-byte hash as 32 lowercase
        // hex digits without dashes.
        byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(GameMain.m_uid + GameMain.m_encrypt));
        return BitConverter.ToString(hash).Replace("-", "").ToLower();
    }

    //本机的唯一标识, 第一次取时生成并保存
    public static string GetGUID
    {
        get
        {
            if (!PlayerPrefs.HasKey("GUID"))
            {
                // The id is saved once in PlayerPrefs as 32 hex digits without dashes, so later
                // calls return the same value.
                PlayerPrefs.SetString("GUID", Guid.NewGuid().ToString("N"));
            }
            return PlayerPrefs.GetString("GUID");
        }
    }

    //手机号
    public static bool PhoneRegex(string str)
    {
        // Accepts exactly 11 digits, with a 1 first and a digit from 3 to 9 second.
        return Regex.IsMatch(str, @"^1[3-9]\d{9}$");
    }

    //密码: 6到16位字母或数字
    public static bool PassWordRegex(string str)
    {
        return Regex.IsMatch(str, "^[A-Za-z0-9]{6,16}$");
    }

    public static bool LetterAndNumber(string str)
    {
        // Requires at least one character and sets no upper length limit.
        return Regex.IsMatch(str, "^[A-Za-z0-9]+$");
    }
}
