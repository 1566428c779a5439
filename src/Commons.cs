using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 公共数据与方法, 第一次使用时创建
/// </summary>
public class Commons : MonoSingletion<Commons>
{
    //待显示的解锁: byWitch 1回忆 2约会 3写真 4照片 6资料, ushid 解锁的id
    public class UnLockDetal
    {
        public byte byWitch;
        public ushort ushid;
    }

    public static byte by_S_VIPLv;
    public List<int> VipTime = new List<int>();//各vip等级每天可约会次数
    public bool bIsGetVip;//vip数据请求中
    public byte byChangePanel;//帮助界面返回后: 0-横版 1-竖版
    public byte byGirlOrder;
    public byte byGuideStep;
    public GuideCanvas GuideCanvasScript;
    public List<UnLockDetal> List_UnLock = new List<UnLockDetal>();
    public bool bYHNew;
    public bool bXZNew;
    public bool bZPNew;
    public ushort ushAutoZC;//特殊事件里得到的珍藏, 自动播放

    //请求各vip等级每天可约会次数
    public void GetVipTime()
    {
        bIsGetVip = true;
        NetLinkerManager.Http_Get_JsonData(CurrentBundleVersion.webGameServerIp + "vip/time", false, (jd) =>
        {
            VipTime.Clear();
            for (int i = 0; i < jd["data"].Count; i++)
            {
                VipTime.Add((int)jd["data"][i]);
            }
            bIsGetVip = false;
        }, (error) =>
        {
            bIsGetVip = false;
        });
    }

    //公告
    public void CreateNotice()
    {
        Instantiate(Resources.Load("NoticeCanvas"));
    }

    //创建新手引导
    public void CreateGuide()
    {
        GameObject obj = Instantiate(Resources.Load("Guide/GuideCanvas")) as GameObject;
        GuideCanvasScript = obj.GetComponent<GuideCanvas>();
    }

    public void AutoPlayZC(ushort id)
    {
        ushAutoZC = id;
    }

    public static List<int> ListLvM = new List<int>();//VIP各级所需的充值

    //VIP等级表
    public void SetLvM()
    {
        ListLvM.Clear();
        ListLvM.AddRange(new int[] { 0, 100, 500, 1000, 2000, 5000, 10000, 20000 });
    }
}
