using UnityEngine;
using UnityEngine.UI;
using ProtoLogin;

/// <summary>
/// 打工/研究/任务的一项: 开始按钮, 进行中, 完成可领取, 看视频加速
/// </summary>
public class GZItem : MonoBehaviour
{
    public byte num;//第几项, 从1开始
    public Button StartBtn;
    public GameObject WorkingObj;
    public GameObject GetObj;
    public GameObject VedioObj;

    //starttime 0空闲 1完成未领取 其他为开始时间; gd为空是未开始, bIdle时可以开始
    protected void ShowState(GZ_Data gd, bool bIdle)
    {
        WorkingObj.SetActive(gd != null && gd.starttime > 1);
        GetObj.SetActive(gd != null && gd.starttime == 1);
        StartBtn.interactable = bIdle;
    }

    //同时只进行一项的(研究, 任务)
    protected void ShowOne(GZ_Data gd)
    {
        ShowState(gd.worknum == num ? gd : null, gd.starttime == 0);
    }

    //完成, 可领取
    public void GetImmiditly()
    {
        WorkingObj.SetActive(false);
        GetObj.SetActive(true);
    }

    //看完视频, 加速按钮关闭
    public void VedioDown()
    {
        VedioObj.SetActive(false);
    }
}
