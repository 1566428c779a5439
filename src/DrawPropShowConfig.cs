using UnityEngine;

/// <summary>
/// Config row; numeric-looking fields such as ID, Type and Level are kept as strings.
/// </summary>
public class DrawPropShowConfig {

    public string ID; //序号
    public string CID; //抽奖类型ID
    public string Name;  //道具名称
    public string Type;//道具类型1-服装；2-装修；3-礼物；4-唱歌；5-表演；6-宝箱；7-属性；8-扭蛋；9-声音；10-体力上限；11-VIP；12-生命；13-经验；14-soul；15-邀请码；16-金币；
    public string Icon;//道具图片
    public string Level;//Level
    public int Video;//Video
    public int KuID;

}
