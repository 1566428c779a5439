/*
 * Shared declarations used across the program, with no executable code and no shared state: ad
 * provider and ad placement codes, network message codes, UI and game enums, callback delegate
 * shapes, and small data-carrying structs. The network codes come in two levels: Network_Cmd picks
 * a message group, and each Network_* enum numbers the messages inside one group. Further
 * namespaces declare account and connection types, ad-view bridge callbacks and animation
 * direction flags, which the using directives at the top bring into scope. Because callers may
 * store or send these enums as integers, changing a numeric value or the member order changes what
 * existing data means.
 */
using System;
using AnimationOrTween;
using AudienceNetwork;
using FFmpeg.AutoGen;
using GCloud;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
/// <summary>
/// Only unity is numbered explicitly; the rest count up from it, so vungle is 2, oneWay 3 and
/// google 7. Inserting a member in the middle renumbers every member after it.
/// </summary>
public enum AdsID
{
    unity = 1,
    vungle,
    oneWay,
    lmJoy,
    mobvista,
    faceBook,
    google,
}
/// <summary>
/// unKnow (-1) lies outside the placement range 1 to 5, so it can mark an unset placement without
/// colliding with a real one.
/// </summary>
public enum AdsSeat
{
    unKnow = -1,
    huiYi = 1,
    study = 2,
    work = 3,
    task = 4,
    sign = 5,
}
/// <summary>
/// A class implementing this must supply all four members; LoadOther is the only one that returns a
/// value.
/// </summary>
public interface StartTieInterface
{
    void StartTie();
    void CatchPoint();
    void PosBack();
    bool LoadOther();
}
public interface RayInterface
{
    void RayClick();
}
public interface SettingInterface
{
    Sprite GetSprite();
    void SetSprite(Sprite theSprite);
    void SelectTxt();
    void DisSelectTxt();
}
public interface BtnUseInterface
{
    void PlayScale();
}
public delegate void NetCallBack(String info);
public delegate void RequestHttpCallBack(string text);
public delegate void SystemMsgHandler();//系统消息处理函数
/// <summary>
/// These callbacks take object arguments, so each handler has to cast the values back to the types
/// it expects.
/// </summary>
public delegate void OptionalSingleParams(object iVo);
public delegate void OptionalTwoParams(object iIndex, object iVo);
public delegate void OptionalThreeParams(object iIndex, object iVo, object idata);
public delegate void VoiceOptionalSingleParams(AudioClip iVo);
public delegate void Callback_GameLogic_Handle(object _data);
/// <summary>
/// 获取下载进度位置的接口
/// </summary>
public interface GetHWInterface
{
    float GetDownPos();
}
public interface InterFReturn
{
    void Return();
}
public delegate void OnAdsFinish();
public delegate void LostConnect();
#region 需要注意Network_Login与Network_Temp.h
/// <summary>
/// Top-level group codes 1 to 13. Each group enum below restarts its own numbering, so a sub-code
/// alone is ambiguous: CTS_Check_Request and CTS_Login_Request are both 1. A message is only
/// identified by its group code together with its sub-code.
/// </summary>
public enum Network_Cmd
{
    Check = 1,
    Login = 2,
    Main = 3,
    Wei = 4,
    Friend = 5,
    Date = 6,
    Work = 7,
    Study =8,
    Task = 9,
    Bag = 10,
    Shop = 11,
    Signin = 12,
    Mail = 13,
}
public enum Network_Check
{
    /// <summary>
    /// Request and response are consecutive codes here, with the request odd and the response even.
    /// </summary>
    CTS_Check_Request = 1,	//请求check
    STC_Check_Response = 2,	//响应check
}
public enum Network_Login
{
    /// <summary>
    /// The heartbeat request is 0 but its reply, STC_Heartbeat, is 13, so here a reply's code is
    /// not always its request's code plus one.
    /// </summary>
    CTS_Heartbeat = 0,	//心跳
    CTS_Login_Request = 1,	//login请求
    STC_Login_Response = 2,	//login响应
    CTS_Login_RequestQuick = 3,	//login请求(快速登录，游客登录)
    CTS_GirlInfo = 4,	//请求女孩信息
    STC_GirlInfo = 5,	//响应女孩数据
    CTS_PlayerInfo = 6,	//请求玩家本人数据
    STC_PlayerInfo = 7,	//响应玩家本人数据
    STC_GirlData = 8,
    CTS_PlayerSetName = 9,	//请求修改玩家姓名
    STC_PlayerSetName = 10,	//响应修改玩家姓名
    CTS_BackGirlInfo = 11,	//请求背景故事
    STC_BackGirlInfo = 12,	//响应背景故事
    STC_Heartbeat =13,	//心跳回应
}
public enum Network_Main
{
    /// <summary>
    /// This group's numbering begins at 5; no member of this enum has the values 1 to 4.
    /// </summary>
    CTS_ChangeDay = 5,	// 请求日历
    STC_ChangeDay = 6, // 请求日历的数据
    CTS_ServerTime = 7,	// 请求Server时间
    STC_ServerTime = 8, // 请求Server时间数据
    STC_UpdateGold = 9, // 更新金币
    STC_UpdateGem = 10, // 更新宝石
    STC_UpdateFeel = 11, // 更新感觉度
    STC_UpdateAttrValue = 12,//更新玩家属性
    STC_UpdateBag = 13,	//背包信息
    CTS_DownLoadPath = 14,	//下载路径
    STC_DownLoadPath = 15,	//下载路径
    CTS_SaveNewbie = 16,	//上传教程ID
    STC_SaveNewbie = 17,	//响应教程ID
    CTS_SetHead = 18,	//设置头像 
    STC_SetHead = 19,	//设置头像 
    STC_GiftCount = 20,
    CTS_SendBullet = 21,	//发送弹幕
    STC_SendBullet = 22,	//发送弹幕返回

    CTS_BulletScreen = 23, //请求弹幕列表
    STC_BulletScreen = 24, // 返回弹幕列表

    STC_UpdateMoney = 25, // 更新宝石或钱币格式：18二进制，0000 0000 0000 0000 0000 0000 0010 0100（低8位为类型 首位为0为正数 00000010为01：钱币，10：宝石，低17位为数量）

    CTS_UpdateGift = 26,//请求礼品数量

    STC_UpdateGift = 27,    //更新礼品数量
}

public enum Network_Wei
{
    /// <summary>
    /// The trailing comma after the last member is legal C#, and so is the blank line; neither
    /// affects any value.
    /// </summary>
    CTS_WeiLiao = 1, //上传聊天记录   
    STC_WeiLiao = 2,
    CTS_RightNow = 3,
    STC_RightNow = 4,

}

public enum Network_Friend
{
    CTS_Friend = 1,	//好友
    STC_Friend = 2,	//好友
    CTS_FriendGood = 3,//好友好感度
    STC_FriendGood = 4,	//好友好感度
    CTS_FrRightNow = 5, //上传聊天单句记录
    STC_FrRightNow = 6,
}

public enum Network_Date
{
    CTS_InviteGirl = 1,
    STC_InviteGirl = 2,
    CTS_GoStreet = 3,
    STC_GoStreet = 4,
    /// <summary>
    /// CTS_SelectChat (5) and CTS_MatchChat (10) have no STC counterpart in this enum.
    /// </summary>
    CTS_SelectChat = 5,
    CTS_Collect = 6,
    STC_Collect = 7,
    CTS_Calendar = 8,   //请求报警器
    STC_Calendar = 9,   //返回报警器
    CTS_MatchChat = 10, //对话匹配 

}
public enum Network_Work
{
    CTS_OpenWork = 1, //请求打开打工界面
    STC_OpenWork = 2, //返回打工界面
    CTS_StartWork = 3, // 请求打工
    STC_StartWork = 4, // 返回打工
    CTS_FilishWork = 5, //请求领取打工奖励
    STC_FilishWork = 6, //返回领取打工奖励
    CTS_PayWork = 7, //请求购买工作时间
    STC_PayWork = 8, //返回工作时间
}
public enum Network_Study
{
    CTS_StartStudy = 1, //开始学习
    STC_StartStudy = 2,
    CTS_FilishStudy = 3,//完成学习
    STC_FilishStudy = 4,
    CTS_GetStudy = 5,   //领取历史学习
    STC_GetStudy = 6,   //返回历史学习

}
public enum Network_Task
{
    CTS_StartTask = 1,
    STC_StartTask = 2,
    CTS_FilishTask = 3,
    STC_FilishTask = 4,
    CTS_GetTask = 5,
    STC_GetTask = 6,

}
/// <summary>
/// From here the group enums are internal, so they can only be used inside this assembly, unlike
/// the public groups above.
/// </summary>
internal enum Network_Bag
{
    CTS_Use = 1,
    STC_Use = 2,
    CTS_Sell = 3,
    STC_Sell = 4,
    CTS_PutOn = 5,	 //穿上衣服请求
    STC_PutOn = 6,
    CTS_GetOff = 7,
    STC_GetOff = 8,
    /// <summary>
    /// 100 breaks the sequence, so a new Bag code can take 9 onwards without clashing with it.
    /// </summary>
    STC_NotifyFudai = 100,  //通知获得

}
internal enum Network_Shop
{
    CTS_ShopBuy = 1,	//商店购买
    STC_ShopBuy = 2,	// 商店购买结果
    CTS_VipGift = 3,	// 领取Vip的礼包
    STC_VipGift = 4,	// 返回Vip的领取
    /// <summary>
    /// The two payment requests (5 and 6) have no matching response code; STC_BuyState (7) follows
    /// them.
    /// </summary>
    CTS_BuyAndriodItem = 5, //android支付协议
    CTS_BugIosItem = 6, //苹果支付协议
    STC_BuyState = 7, // 购买虚拟货币推送
    CTS_BuyGirl = 8,//购买女孩协议
             STC_BuyGirl = 9,//购买女孩反馈

}
internal enum Network_Signin
{
    CTS_SignIn = 1, //签到请求
    STC_SignIn = 2, //签到响应
}
internal enum Network_Mail
{
    CTS_GetMail = 1, //请求邮件
    STC_GetMail = 2,
    CTS_MailRead = 3,//请求已读
    STC_MailRead = 4,
    CTS_GetMailItem = 5,//请求获取物品
    STC_GetMailItem = 6,
    STC_NewMail = 7,    //推送有新邮件
}
#endregion

#region 界面交互
/// <summary>
/// Pairs a piece of text with a short value; as a struct it is copied whenever it is assigned or
/// passed.
/// </summary>
public struct MessStu
{
    public String content;
    public short good;
}
public enum LoginMode
{
    none,
    visitor,
    account,
    channel,
}

#endregion

#region 内容发送类型
/// <summary>
/// Delegate shapes named after their signature: return type first, then parameter types. For
/// example, DELE_INT_BYTES takes a byte array and returns an int.
/// </summary>
public delegate void ExecuteFunction(Byte[] buffer);//buy协议
public delegate void DELE_Download_VOID_ErrorStruct(ErrorStruct mErrorStruct);
public delegate void DELE_Download_VOID_STRING(String str);
public delegate void DELE_VOID_STRING(String str);
public delegate bool DELE_BOOL();
public delegate void DELE_VOID_BOOL(Boolean value);
public delegate void DELE_VOID_INT(Int32 number);
public delegate int DELE_INT_BYTES(Byte[] ba);
public delegate int DELE_INT();
public delegate float DELE_FLOAT();
public delegate void DELE_VOID_JsonData(JsonData data);
public delegate void DELE_VOID();
/// <summary>
/// Has the same params object[] shape as the event handlers passed to EventManager, such as
/// OnSubscribeFinish.
/// </summary>
public delegate void OptionalVariableParams(params object[] args);
public delegate void OnResourceLoadedNoParams(UnityEngine.Object o);
public delegate void OnResourceLoadedParamsobject(UnityEngine.Object o, params object[] args);
public delegate void DELE_VOID_LONG(long id);
#endregion

#region 装扮列表错误处理
/// <summary>
/// Implicitly NoFile is 0 and DownError is 1, so a default ErrorCode equals NoFile.
/// </summary>
public enum ErrorCode
{
    NoFile,	//没有该文件
    DownError	//下载错误 
}
#endregion

#region letter
public enum GuideTypeEnum
{
    streetOpen,
    phoneOpen,
}
#endregion

#region 规则说明界面枚举值
public enum RuleTypeEm
{
    MoraGame,//猜码：目前的游戏的游戏规则
    CultureCenter,//文化中心：学习、工作、研究的规则
    StreetMain,//街道主界面：购买物品 更多外出的规则
    ClothCustomize,//装扮系统：装扮界面的规则
    ClothShop,//服装界面规则
    Periphery,//周边系统界面
}
#endregion
#region 男性装扮部位
/// <summary>
/// The backing type is ushort, so each value must fit in 0 to 65535. The values are explicit, so
/// pingan is still 1401 even though it is declared after jingye (1402).
/// </summary>
public enum EmFuId : ushort
{
    youshan = 1400,
    jingye = 1402,
    pingan = 1401,
    changshou = 1403,
    fugui = 1404,
}
#endregion
#region 装饰物部位
public enum eBagItem
{
    gift = 1,
    hair = 2,
    pants = 3,
    shoe = 4,
    jewelry = 5,
    car = 6,
}
#endregion
#region 装扮品质
/// <summary>
/// Explicit values 1 to 5, so the default value 0 is not a named member.
/// </summary>
internal enum eItemAttr
{
    wh = 1,
    ys = 2,
    tn = 3,
    rz = 4,
    gq = 5
}
#endregion

#region 男性衣服类型
/// <summary>
/// unknow is -1; after putong (1) the members count up implicitly, so shishi is 2, chuanshuo 3 and
/// xianding 4.
/// </summary>
public enum ClothesType
{
    unknow = -1,
    putong = 1,
    shishi,
    chuanshuo,
    xianding
}
public struct ClothDetail
{
    public int iId;
    public String strName;
    public byte byType;
    public int iHow;
    public String strResource;
    /// <summary>
    /// A byte flag; the existing comment defines only 0 and 1.
    /// </summary>
    public byte byCanGet;//0为不可领取 1为已领取
}
#endregion


#region 加载广告的位置枚举值
/// <summary>
/// UnKnow is 0, which is also the default value of any LoadAdsIndex field that has not been
/// assigned.
/// </summary>
public enum LoadAdsIndex
{
    UnKnow,
    Hight,
    Middle,
    Low,
}
#endregion

#region 开始视频学习和返回主界面提示窗体使用到的枚举值
/// <summary>
/// Implicit values 0 to 5, from Normal to PowerNumbered.
/// </summary>
public enum DialogType
{
    Normal,
    Select,
    Selecting,//神马事情都不会发生
    Power,
    Wait,
    PowerNumbered
}
#endregion

#region 日历类型
public enum DateType
{
    Year,
    Month,
    Day,
    Hour,
    Min,
    Sec,
}
#endregion

#region 街道坐标
public enum StreetPlaceEnm
{
    /// <summary>
    /// unKnow is -1 and the places are numbered 1 to 8; no place has 0, so the enum's default value
    /// is not a named place.
    /// </summary>
    unKnow = -1,
    jiuba = 1,//酒吧
    tushuguan = 2,
    huadian = 3,
    gongyuan = 4,
    kafeidian = 5,
    ktv = 6,
    gouwujie = 7,
    xiezilou = 8,//写字楼
}
#endregion

#region 通知启动相关下载类型
public enum DownLoadTypeEm
{
    Video,
    Voice,
    Picture
}
#endregion

#region 数字枚举值
/// <summary>
/// Implicit values from 0 (begin) to 26 (wordboard); the order of members alone fixes each number.
/// </summary>
public enum eButtons
{
    begin,
    botton,
    botton01,
    botton02,
    background,
    bottonno,
    buy,
    close,
    coinscollect,
    display,
    equipdown,
    equipon,
    tlock,
    lockopen,
    lovedown,
    loveup,
    moviechoice,
    phone,
    pickup,
    post,
    speedup,
    studycollect,
    success,
    touch,
    turnon,
    weixin,
    wordboard
}
#endregion
#region 用户信息
public enum Gender
{
    /// <summary>
    /// UNKNOW is 0, so an unassigned Gender reads as UNKNOW.
    /// </summary>
    UNKNOW = 0,
    MALE = 1,
    FEMALE = 2,
}
#endregion

#region 事件
/// <summary>
/// Events are grouped by hundreds, and unnumbered members continue from the previous one: Login is
/// 101, StopMove 201, and so on. From 800, GirlDayMax is 807 and PlayMovieReady is fixed at 809, so
/// 808 is free. Adding two members before GirlDayMax would push it to 809, duplicating
/// PlayMovieReady. C# allows this, but the two events would then compare equal.
/// </summary>
public enum EventID
{
    LoginOpenForgetView = 100,
    Login,
    ReturnMain,
    ChannelLogin,
    StartMove = 200,
    StopMove,
    Loading = 300,
    AdShow = 400,
    AdTimeCD,
    RoleInfoChange = 500,//角色信息改变 （货币改变等等）

    YueKaBuyFinish = 600,
    SubscribeFinish = 601,
    DLCBuyFinish = 602,
    ShopBuyFinish = 603,

    OpenActivity = 700,
    CallBackSinalStrength = 800,
    BackgroundMusicOpen,
    BackgroundMusicClose,
    DownloadSuccess,
    DownloadFaile,
    LanguageSwitch,//语言切换事件
    FeelingUpDate,
    GirlDayMax,
    //播放视频广告准备
    PlayMovieReady = 809,
    //女孩天数变化
    GirlDayChange,
    //打开主界面
    OpenMainPanel,
    //关闭主界面
    CloseMainPanel,

    PhoneNewEvent = 900,
    PhoneNewEventClose,

    SocketConnectSuccess = 1000,
    SocketConnectFailed,
}
/// <summary>
/// Carries an int command together with an untyped payload, which the receiver has to cast.
/// </summary>
public struct sEvent_ObjMessageData
{
    public int _eventCmd;
    public object _eventData;
}
#endregion

#region linux socket
/// <summary>
/// Marked Serializable so its fields can be serialized. _data is an array, so a copy of this struct
/// shares that array with the original.
/// </summary>
[Serializable]
public struct sSocketData
{
    public byte[] _data;//传输的数据
    public UInt16 _protocallType;//协议类型
    public int _buffLength;//协议内容长度
    public int _dataLength;//传输的数据长度
}
#endregion
#region Gcloud
/// <summary>
/// Unlike sEvent_ObjMessageData, the command here is a 16-bit unsigned value and the payload is raw
/// bytes.
/// </summary>
public struct sEvent_NetMessageData
{
    public UInt16 _eventCmd;
    public Byte[] _eventData;
}
#endregion

namespace FFmpeg.AutoGen
{
    /// <summary>
    /// Wraps a single uint, so the struct takes up exactly one 32-bit value.
    /// </summary>
    public struct size_t
    {

        public uint value;
    }
}
namespace GCloud
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Results arrive through the events, each carrying a Result, rather than as return values.
    /// Only Initialize, GetRecord, GetAppId and the two IsPlatform checks return anything directly.
    /// </summary>
    public interface IAccountService : IServiceBase
    {
        event AccountInitializeHandle InitializeEvent;

        event AccountLoginHandle LoginEvent;

        event AccountLogoutHandle LogoutEvent;

        event AccountResetHandle ResetEvent;

        event RefreshAccessTokenHandler RefreshAtkEvent;

        bool Initialize(ApolloBufferBase initInfo);

        void Login(ChannelType channel);

        void Logout();

        /// <summary>
        /// accountInfo is passed by reference, so the caller's variable is filled in place, and the
        /// Result reports the outcome.
        /// </summary>
        Result GetRecord(ref AccountInfo accountInfo);

        String GetAppId(ChannelType platform);

        void RefreshAccessToken();

        bool IsPlatformInstalled(ChannelType platform);

        bool IsPlatformSupportApi(ChannelType platform);

        void Reset();
    }

    public delegate void AccountInitializeHandle(Result result, ApolloBufferBase initInfo);

    public delegate void AccountLoginHandle(Result result, AccountInfo accountInfo);

    public delegate void AccountLogoutHandle(Result result);

    public delegate void AccountResetHandle(Result result);

    public delegate void ActionDelegate(Result result, ActionBufferBase action);

    /// <summary>
    /// MarshalAs(LPStr) passes function to native code as a pointer to a null-terminated ANSI
    /// string. Each buffer goes across as an IntPtr plus a byte count.
    /// </summary>
    internal delegate void ApolloSendBufferDelegate(UInt64 objectId, [MarshalAs(UnmanagedType.LPStr)] string function, IntPtr buffer, Int32 size);

    internal delegate void ApolloSendMessageDelegate(UInt64 objectId, [MarshalAs(UnmanagedType.LPStr)] string function, [MarshalAs(UnmanagedType.LPStr)] string param);

    internal delegate void ApolloSendResultBufferDelegate(UInt64 objectId, [MarshalAs(UnmanagedType.LPStr)] string function, Int32 result, IntPtr buffer, Int32 size);

    internal delegate void ApolloSendResultDelegate(UInt64 objectId, [MarshalAs(UnmanagedType.LPStr)] string function, Int32 result);

    internal delegate void ApolloSendResultStructBufferDelegate(UInt64 objectId, [MarshalAs(UnmanagedType.LPStr)] string function, IntPtr resultBuffer, Int32 resultSize, IntPtr buffer, Int32 size);

    internal delegate void ApolloSendResultStructDelegate(UInt64 objectId, [MarshalAs(UnmanagedType.LPStr)] string function, IntPtr resultBuffer, Int32 size);

    internal delegate void ApolloSendStructDelegate(UInt64 objectId, [MarshalAs(UnmanagedType.LPStr)] string function, IntPtr param);

    /// <summary>
    /// Value 4 is not used; Guest is 5.
    /// </summary>
    public enum ChannelType
    {
        None = 0,
        Wechat = 1,
        QQ = 2,
        WTLogin = 3,
        Guest = 5,
        AutoLogin = 6,
        QQByQR = 7,
        WechatByQR = 8,
    }

    public enum ClientType
    {
        None = 0,
        Android = 1,
        IOS = 2,
        PC = 3,
    }

    public delegate void ConnectEventHandler(Result result, ConnectedInfo loginInfo);

    public delegate void ConnectorErrorEventHandler(Result result);

    public delegate void DisconnectEventHandler(Result result);

    /// <summary>
    /// None is 0, so an EncryptMethod that has not been set means no encryption.
    /// </summary>
    public enum EncryptMethod
    {
        None = 0,
        Tea = 1,
        QQ = 2,
        Aes = 3,
        Aes2 = 4,
    }
}
namespace AudienceNetwork
{
    using System;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    /// <summary>
    /// CUSTOM is 0 and is therefore the default AdPosition.
    /// </summary>
    public enum AdPosition
    {
        CUSTOM,
        TOP,
        BOTTOM,
    }

    public enum AdSize
    {
        BANNER_HEIGHT_50,
        BANNER_HEIGHT_90,
        RECTANGLE_HEIGHT_250,
    }

    public delegate void FBAdViewBridgeCallback();

    public delegate void FBAdViewBridgeErrorCallback(string error);

    /// <summary>
    /// The internal External variants take an Int32 uniqueId in addition to the arguments of the
    /// public callbacks.
    /// </summary>
    internal delegate void FBAdViewBridgeErrorExternalCallback(Int32 uniqueId, string error);

    internal delegate void FBAdViewBridgeExternalCallback(Int32 uniqueId);

    public delegate void FBInterstitialAdBridgeCallback();

    public delegate void FBInterstitialAdBridgeErrorCallback(string error);

    internal delegate void FBInterstitialAdBridgeErrorExternalCallback(Int32 uniqueId, string error);

    internal delegate void FBInterstitialAdBridgeExternalCallback(Int32 uniqueId);

    public delegate void FBNativeAdBridgeCallback();

    public delegate void FBNativeAdBridgeErrorCallback(string error);

    internal delegate void FBNativeAdBridgeErrorExternalCallback(Int32 uniqueId, string error);

    internal delegate void FBNativeAdBridgeExternalCallback(Int32 uniqueId);

    public delegate void FBNativeAdHandlerValidationCallback(bool success);

    public delegate void FBRewardedVideoAdBridgeCallback();

    public delegate void FBRewardedVideoAdBridgeErrorCallback(string error);

    internal delegate void FBRewardedVideoAdBridgeErrorExternalCallback(Int32 uniqueId, string error);

    internal delegate void FBRewardedVideoAdBridgeExternalCallback(Int32 uniqueId);

    internal interface IAdSettingsBridge
    {
        void addTestDevice(string deviceID);

        void setUrlPrefix(string urlPrefix);
    }
}

namespace AnimationOrTween
{
    /// <summary>
    /// The values are -1, 0 and 1, ordered from Reverse to Forward.
    /// </summary>
    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }

    public enum DisableCondition
    {
        /// <summary>
        /// Uses the same -1 / 0 / 1 layout as Direction.
        /// </summary>
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }

    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay = 1,
        IgnoreDisabledState = 2,
    }
}
