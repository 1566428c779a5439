using System;
using System.Security.Cryptography;
using System.Text;

public class Util
{
    /// <summary>
    /// http请求的签名: uid与encrypt的MD5
    /// </summary>
    public static string CreatGameSign()
    {
        byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(GameMain.m_uid + GameMain.m_encrypt));
        return BitConverter.ToString(hash).Replace("-", "").ToLower();
    }
}
