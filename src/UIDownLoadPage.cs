/*
 * While the page is shown, it listens for download-success events and hides itself when an event
 * names the resource held in data.
 */
using TinyTeam.UI;
using Utility;

/// <summary>
/// 资源下载界面, data为资源名, 该资源下载成功时关闭
/// </summary>
public class UIDownLoadPage : TTUIPage
{
    public UIDownLoadPage() : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIDownLoadPage";
    }

    public override void Refresh()
    {
        // Removing the handler first keeps repeated Refresh calls from registering it twice.
        EventManager.Instance.RemoveEventListener(EventID.DownloadSuccess, OnDownloadSuccess);
        EventManager.Instance.AddEventListener(EventID.DownloadSuccess, OnDownloadSuccess);
    }

    void OnDownloadSuccess(params object[] args)
    {
        if ((string)args[0] == (string)data)
        {
            Hide();
        }
    }

    public override void Hide()
    {
        base.Hide();
        // Unsubscribes on hide, so a hidden page ignores later downloads.
        EventManager.Instance.RemoveEventListener(EventID.DownloadSuccess, OnDownloadSuccess);
    }
}
