/// <summary>
/// 手机聊天记录一条
/// </summary>
public class PhoneChatVo
{
    public int npc_id;
}
