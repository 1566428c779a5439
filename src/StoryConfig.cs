///小剧场论坛
public class StoryDialog
{
    public int ID; //唯一ID
    public string RoleID; //角色ID
    public string RoleAction; //角色行为
    public int Dtype; //对话类型
    public string Title; //标题
    public string Dialog; //对话
    /// <summary>
    /// NextID holds a group of dialog IDs in one string and is not parsed here.
    /// </summary>
    public string NextID; //下一个对话ID组
    /// <summary>
    /// Time holds a random range as text.
    /// </summary>
    public string Time; //随机时间范围
    public string Change; //属性改变
    public string PowerSection; //权限等级
    public string IsPower; //是否达到权限等级
    public string Liking; //好感度
    public string Cost; //消耗
    public string IsTwitter; //是否发布微博
    public string VoiceName; //配音
    public string BGImg; //背景图片
}

/// <summary>
/// Event header; RoleID and VoiceGroup are kept as strings.
/// </summary>
public class StoryEvent
{
    public int ID; //事件id

    public string StoryDialogName; //事件名

    public string VioceBgm; //背景音

    public string StoryDialog_HeadImg; //出场玩家头像

    public string StoryDialog_RoleID; //出场玩家id

    public string VoiceGroup; //配音组
}
