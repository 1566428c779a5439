/*
 * One phone contact with its id, unread flag and chat records, the list starting empty.
 */
using System.Collections.Generic;

/// <summary>
/// 手机里的一个npc: 新消息标记与聊天记录
/// </summary>
public class PhoneNpcRoleVo
{
    public int npc_id;
    public bool isNewMessage;
    public List<PhoneChatVo> mPhoneChatVoList = new List<PhoneChatVo>();
}
