/*
 * Requests an announcement for the android platform over HTTP when the object starts, shows the
 * reply's data field in a UI text if its code is 0, and exposes the live instance through a static
 * property.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class NoticeCanvas : MonoBehaviour {

    public Text mesText;
    private static NoticeCanvas _instance;
    /// <summary>
    /// Null until Start runs and again after OnDestroy.
    /// </summary>
    public static NoticeCanvas Instance { get { return _instance; } }
    void Start()
    {
        _instance = this;
        Init();
    }
    void Update()
    {
    }
    void Init()
    {
        string platform = "android";
        string url = CurrentBundleVersion.webGameServerIp + "announcement/" + platform + "";
        NetLinkerManager.Http_Get_Bytes(url, (string retText) =>
        {
            if (string.IsNullOrEmpty(retText)) return;
            var Data = JsonMapper.ToObject(retText);
            int code = int.Parse(Data["code"].ToString());
            if (code != 0)
            {
                LogManager.LogError("获取公告出错");
                return;
            }
            // The reply can arrive after OnDestroy cleared the instance, and this check then skips
            // writing to the text.
            if (_instance != null)
            {
                mesText.text = Data["data"].ToString();
            }
        }, null, 0);
    }

    void OnDestroy()
    {
        _instance = null;
    }
}
