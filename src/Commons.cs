using UnityEngine;

/// <summary>
/// 公共数据与方法, 第一次使用时创建
/// </summary>
public class Commons : MonoSingletion<Commons>
{
    public byte byChangePanel;//帮助界面返回后: 0-横版 1-竖版
    public byte byGirlOrder;
    public byte byGuideStep;
    public GuideCanvas GuideCanvasScript;

    //创建新手引导
    public void CreateGuide()
    {
        GameObject obj = Instantiate(Resources.Load("Guide/GuideCanvas")) as GameObject;
        GuideCanvasScript = obj.GetComponent<GuideCanvas>();
    }
}
