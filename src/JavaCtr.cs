/*
 * Forwards login, recharge and extension calls by method name to the current Android activity
 * through JNI. Start must run first to capture the activity and set the static Instance. Until
 * then every call is skipped without error.
 */
using UnityEngine;

public class JavaCtr : MonoBehaviour
{
    public AndroidJavaObject ajo;
    static JavaCtr _instance;
    void Start()
    {
        _instance = this;
        AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        ajo = ajc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    public void LoginListener()
    {
        if (ajo == null) return;
        ajo.Call("setLoginListener");
    }

    public void Login()
    {
        if (ajo == null) return;
        ajo.Call("doLogin");
    }
    public void Charge(string itemName, int price, int Count, string ActName)
    {
        if (ajo == null) return;
        ajo.Call("recharge", itemName, price, Count, ActName);
    }

    public void Extend(string data)
    {
        if (ajo == null) return;
        ajo.Call("Extend", data);
    }
    public static JavaCtr Instance
    {
        get { return _instance; }
    }
}
