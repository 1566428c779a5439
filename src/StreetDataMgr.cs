//--------------------------------------------------
// 街区数据处理
//--------------------------------------------------

using UnityEngine;
using System.Collections.Generic;
using Utility;
using LitJson;


/// <summary>
/// 街区数据管理
/// </summary>
public class StreetDataMgr : Singleton<StreetDataMgr>
{
    #region 全局

    /// <summary>
    /// Empties the five lookup tables so that the next InitData, UpDataStreetData and message
    /// updates rebuild them; MPhoneDataVo and IsPublic keep their values.
    /// </summary>
    public void Clear()
    {
        this.MRoleDressAttrDir.Clear();
        this.MStoryEventDir.Clear();
        this.PhoneNpcRoleVoDir.Clear();
        this.MClothesDir.Clear();
        this.mNpcGirlInfoDir.Clear();
    }

    #endregion 全局

    #region 街区

    /// <summary>
    /// Keyed by role id as text, because the table comes straight from JSON object keys;
    /// GetRoleDressAttrByRoleID(int) converts the id to match.
    /// </summary>
    Dictionary<string, RoleDressAttr> mRoleDressAttrDir = new Dictionary<string, RoleDressAttr>();

    /// <summary>
    /// The setters replace the whole table, and InitData uses them to swap in freshly parsed JSON.
    /// </summary>
    public Dictionary<string, RoleDressAttr> MRoleDressAttrDir
    {
        get { return mRoleDressAttrDir; }
        set { mRoleDressAttrDir = value; }
    }
    Dictionary<string, StoryEvent> mStoryEventDir = new Dictionary<string, StoryEvent>();

    public Dictionary<string, StoryEvent> MStoryEventDir
    {
        get { return mStoryEventDir; }
        set { mStoryEventDir = value; }
    }

    /// <summary>
    /// One entry per NPC id, created the first time either phone update method sees that id,
    /// holding its new-message flag and chat list.
    /// </summary>
    Dictionary<int, PhoneNpcRoleVo> m_PhoneNpcRoleVoDir = new Dictionary<int, PhoneNpcRoleVo>();

    public Dictionary<int, PhoneNpcRoleVo> PhoneNpcRoleVoDir
    {
        get { return m_PhoneNpcRoleVoDir; }
        set { m_PhoneNpcRoleVoDir = value; }
    }


    PhoneDataVo mPhoneDataVo = new PhoneDataVo();

    public PhoneDataVo MPhoneDataVo
    {
        get { return mPhoneDataVo; }
        set { mPhoneDataVo = value; }
    }

    /// <summary>
    /// 角色ID:服装ID
    /// </summary>
    Dictionary<int, int> mClothesDir = new Dictionary<int, int>();

    public Dictionary<int, int> MClothesDir
    {
        get { return mClothesDir; }
        set { mClothesDir = value; }
    }

    /// <summary>
    /// NPC girl info keyed by girlid, filled from the "npc" array of the street response.
    /// </summary>
    Dictionary<int, StreetGirlInfo> mNpcGirlInfoDir = new Dictionary<int, StreetGirlInfo>();

    public Dictionary<int, StreetGirlInfo> MNpcGirlInfoDir
    {
        get { return mNpcGirlInfoDir; }
        set { mNpcGirlInfoDir = value; }
    }

    bool isPublic = true;

    public bool IsPublic
    {
        get { return isPublic; }
        set { isPublic = value; }
    }

    // 读取开关表
    public void LoadFunctionOpen()
    {
        IsPublic = true;
    }

    /// <summary>
    /// Builds "JsonConfigData/&lt;resPath&gt;.json" under AssetsPath, e.g. "Shop" becomes
    /// "JsonConfigData/Shop.json", and passes the raw text to callFun; a null result or empty text
    /// means callFun is never called at all.
    /// </summary>
    public void LoadConfig(string resPath, OptionalSingleParams callFun)
    {
        resPath = "JsonConfigData" + "/" + resPath + ".json";

        WxResourceDownLoad.GetInstance().LoadFromDataPath_WWW(ManagerScript.Instance.AssetsPath + resPath, (www) =>
        {
            if (www != null)
            {
                string configText = www.text;

                if (!string.IsNullOrEmpty(configText))
                {
                    if (callFun != null)
                        callFun(configText);
                }
                else
                {
                    UnityEngine.Debug.LogWarning("---------------------RoleDressAttr.json missing!");
                }
            }

        });
    }

    /// <summary>
    ///  读取Json配置
    /// </summary>
    public void InitData(DELE_VOID callFun = null)
    {
        //购买的RoleDressAttr.txt和StoryEvent.txt都存在
        if (MRoleDressAttrDir.Count > 0 && MStoryEventDir.Count > 0)
        {
            // Both tables being filled counts as loaded, so callFun runs at once and nothing is
            // fetched; if only one table is filled, both files are fetched again.
            if (callFun != null)
                callFun();

            return;
        }

        // The StoryEvent load starts inside this callback, so the two files load one after the
        // other and callFun fires only after both; a failed RoleDressAttr load still goes on to
        // StoryEvent.
        WxResourceDownLoad.GetInstance().LoadFromDataPath_WWW(ManagerScript.Instance.AssetsPath + "JsonConfigData" + "/" + "RoleDressAttr.json", (www) =>
        {
            if (www != null)
            {
                string roleDressAttrCon = www.text;

                if (!string.IsNullOrEmpty(roleDressAttrCon))
                {
                    // Parsing replaces the table through the setter, so references taken to the
                    // old dictionary keep the old data.
                    MRoleDressAttrDir = JsonMapper.ToObject<Dictionary<string, RoleDressAttr>>(roleDressAttrCon);
                }
                else
                {
                    UnityEngine.Debug.LogWarning("---------------------RoleDressAttr.json missing!");
                }

            }

            //读取街区事件表
            WxResourceDownLoad.GetInstance().LoadFromDataPath_WWW(ManagerScript.Instance.AssetsPath + "JsonConfigData" + "/" + "StoryEvent.json", (wwwStoryEvent) =>
            {
                if (wwwStoryEvent != null)
                {
                    string storyEvCon = wwwStoryEvent.text;

                    if (!string.IsNullOrEmpty(storyEvCon))
                    {
                        MStoryEventDir = JsonMapper.ToObject<Dictionary<string, StoryEvent>>(storyEvCon);
                    }
                    else
                    {
                        UnityEngine.Debug.LogWarning("---------------------StoryEvent.json missing!");
                    }
                }

                // callFun runs whether or not StoryEvent.json parsed, as for RoleDressAttr.json.
                if (callFun != null)
                    callFun();

            });

        });
    }

    /// <summary>
    /// 根据角色Id获取该角色在服装表中的服装属性信息
    /// </summary>
    /// <param name="rid">角色Id</param>
    public RoleDressAttr GetRoleDressAttrByRoleID(int rid)
    {
        // Same lookup with the id turned into the string key, e.g. 12 becomes "12".
        return GetRoleDressAttrByRoleID(rid.ToString());
    }

    /// <summary>
    /// 根据角色Id获取该角色在服装表中的服装属性信息
    /// </summary>
    /// <param name="rid">角色Id</param>
    public RoleDressAttr GetRoleDressAttrByRoleID(string rid)
    {
        // An empty table is reported as not loaded, separately from a missing id; both cases
        // return null.
        if (this.MRoleDressAttrDir.Count <= 0)
        {
            LogManager.LogError("------------街区配置数据未加载成功----------------");

            return null;
        }

        RoleDressAttr rda = null;

        if (!this.MRoleDressAttrDir.TryGetValue(rid, out rda))
        {
            LogManager.LogError("------------RoleDressAttr中未找到Id:" + rid);
            return null;
        }
        else
        {
            return rda;
        }
    }

    /// <summary>
    /// 根据事件Id获取街区事件信息
    /// </summary>
    /// <param name="eid">事件Id</param>
    public StoryEvent GetStoryEventByEventID(string eid)
    {
        // Same two null cases as the role lookup: the table is not loaded, or the event id is
        // absent.
        if (this.MStoryEventDir.Count <= 0)
        {
            LogManager.LogError("------------街区配置数据未加载成功----------------");

            return null;
        }

        StoryEvent se = null;

        if (!this.MStoryEventDir.TryGetValue(eid, out se))
        {
            LogManager.LogError("------------街区事件表中未找到Id:" + eid);
            return null;
        }
        else
        {
            return se;
        }

    }

    /// <summary>
    /// Expects data with a "clothes" array of id and clothes_id pairs and an "npc" array; each
    /// entry is inserted or overwritten, and ids absent from this payload keep their old entries.
    /// </summary>
    public void UpDataStreetData(JsonData mJsonData)
    {
        JsonData clihtesJson = mJsonData["clothes"];

        for (int index = 0; index < clihtesJson.Count; index++)
        {
            JsonData jd = clihtesJson[index];
            // The explicit LitJson int casts need these values to be JSON integers rather than
            // quoted numbers, unlike the phone update, which parses through ToString and accepts
            // both.
            int roleId = (int)jd["id"];
            int clothesId = (int)jd["clothes_id"];

            if (MClothesDir.ContainsKey(roleId))
            {
                MClothesDir[roleId] = clothesId;
            }
            else
            {
                MClothesDir.Add(roleId, clothesId);
            }
        }

        JsonData npcGirlInfoJD = mJsonData["npc"];

        for (int i = 0; i < npcGirlInfoJD.Count; i++)
        {
            JsonData jd = npcGirlInfoJD[i];
            // The node is written back to JSON and mapped again to get a typed StreetGirlInfo from
            // a JsonData subtree.
            StreetGirlInfo mInfo = JsonMapper.ToObject<StreetGirlInfo>(JsonMapper.ToJson(jd));

            int girlId = mInfo.girlid;

            if(MNpcGirlInfoDir.ContainsKey(girlId))
            {
                MNpcGirlInfoDir[girlId] = mInfo;
            }
            else
            {
                MNpcGirlInfoDir.Add(girlId, mInfo);
            }
        }
    }

    public StreetGirlInfo GetStreetGirlInfoByID(int nID)
    {
        // An unknown id gives null rather than an exception.
        if(MNpcGirlInfoDir.ContainsKey(nID))
        {
            return MNpcGirlInfoDir[nID];
        }

        return null;
    }

    /// <summary>
    /// 根据角色ID获取角色换上的衣服ID
    /// </summary>
    /// <param name="rid"></param>
    /// <returns></returns>
    public int GetClothesIdByRoleID(int rid)
    {
        // TryGetValue sets clothesId to 0 on a miss, so -1 is assigned again to keep it as the
        // no-clothes result.
        int clothesId = -1;

        if (!MClothesDir.TryGetValue(rid, out clothesId))
            clothesId = -1;

        return clothesId;
    }

    /// <summary>
    /// 根据角色ID获取角色换上的衣服ID
    /// </summary>
    /// <param name="rid"></param>
    /// <returns></returns>
    public int GetClothesIdByRoleID(string rid)
    {
        // int.Parse throws on text that is not a whole number, e.g. "12a", and on null.
        return GetClothesIdByRoleID(int.Parse(rid));
    }

    #region 手机
    /// <summary>
    /// 更新手机相关数据信息
    /// </summary>
    /// <param name="servData"></param>
    public void UpDataPhoneNpcRoleVoDirMessageState(JsonData servData)
    {
        // Reads a "messages" array of npc_id and state pairs plus a top-level "missed_call" value;
        // only state 1 marks a new message, and any other state clears the flag.
        JsonData mJsonData = servData["messages"];
        
        for (int index = 0; index < mJsonData.Count;index++ )
        {
            // Going through ToString and int.Parse accepts the ids whether the server sends them
            // as numbers or as quoted text.
            int npc_id = int.Parse(mJsonData[index]["npc_id"].ToString());
            int state= int.Parse(mJsonData[index]["state"].ToString());

            if(PhoneNpcRoleVoDir.ContainsKey(npc_id))
            {
                PhoneNpcRoleVoDir[npc_id].isNewMessage = state == 1 ? true : false;
            }
            else
            {
                // An unknown NPC gets a new entry carrying only its id and flag.
                PhoneNpcRoleVo mPhoneNpcRoleVo = new PhoneNpcRoleVo();
                mPhoneNpcRoleVo.isNewMessage = state == 1?true:false;
                mPhoneNpcRoleVo.npc_id = npc_id;
                PhoneNpcRoleVoDir.Add(npc_id,mPhoneNpcRoleVo);
            }
        }

        MPhoneDataVo.missed_call = int.Parse(servData["missed_call"].ToString());
    }

    /// <summary>
    /// 更新手机消息列表
    /// </summary>
    /// <param name="mPhoneChatVoList"></param>
    public void UpDataPhoneNpcRoleVoDirMessages(List<PhoneChatVo> mPhoneChatVoList)
    {
        // All chat lists are emptied first, so the given list replaces the stored history rather
        // than adding to it; NPCs missing from the list keep their entry and new-message flag but
        // end up with no chats.
        foreach (var value in PhoneNpcRoleVoDir)
        {
            value.Value.mPhoneChatVoList.Clear();
        }

        for (int index = 0; index < mPhoneChatVoList.Count;index++)
        {
            PhoneChatVo mPhoneChatVo = mPhoneChatVoList[index];

            if (PhoneNpcRoleVoDir.ContainsKey(mPhoneChatVo.npc_id))
            {
                PhoneNpcRoleVoDir[mPhoneChatVo.npc_id].mPhoneChatVoList.Add(mPhoneChatVo);
            }
            else
            {
                // A chat from an unknown NPC creates its entry with the new-message flag off; only
                // the message-state update sets that flag.
                PhoneNpcRoleVo mPhoneNpcRoleVo = new PhoneNpcRoleVo();
                mPhoneNpcRoleVo.npc_id = mPhoneChatVo.npc_id;
                mPhoneNpcRoleVo.isNewMessage = false;
                mPhoneNpcRoleVo.mPhoneChatVoList.Add(mPhoneChatVo);
                PhoneNpcRoleVoDir.Add(mPhoneChatVo.npc_id, mPhoneNpcRoleVo);
            }

        }
    }

    /// <summary>
    /// 根据npcid 返回列表点击聊天记录
    /// </summary>
    /// <param name="npc_id"></param>
    /// <returns></returns>
    public List<PhoneChatVo> GetPhoneChatVoListByNpcId(int npc_id)
    {
        if (PhoneNpcRoleVoDir.ContainsKey(npc_id))
        {
            // Hands back the stored list itself, so changes made by the caller alter the stored
            // history, and the next UpDataPhoneNpcRoleVoDirMessages clears it in place.
            return PhoneNpcRoleVoDir[npc_id].mPhoneChatVoList;
        }

        return null;
    }

    /// <summary>
    /// 根据npcid 返回列表点击聊天记录
    /// </summary>
    /// <param name="npc_id"></param>
    /// <returns></returns>
    public PhoneNpcRoleVo GetPhoneNpcRoleVoByNpcId(int npc_id)
    {
        if (PhoneNpcRoleVoDir.ContainsKey(npc_id))
        {
            return PhoneNpcRoleVoDir[npc_id];
        }

        return null;
    }

    /// <summary>
    /// 判断是否有新消息
    /// </summary>
    /// <returns></returns>
    public bool IsPhoneNewMessage()
    {
        // Stops at the first NPC with a new message; an empty table gives false.
        foreach (var value in PhoneNpcRoleVoDir)
        {
            if (value.Value.isNewMessage)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 判断是否有未接来电
    /// </summary>
    /// <returns></returns>
    public bool IsMissedCall()
    {
        // Only exactly 1 counts; 0, 2 or any other value gives false.
        if (MPhoneDataVo.missed_call == 1)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 手机来信事件
    /// </summary>
    public void PhoneTriggerEvents()
    {
        // State is updated before the event is dispatched, so listeners such as UIRoleInfo read
        // the new flags when they check IsPhoneNewMessage and IsMissedCall; the same data object,
        // with its "events" array, is passed on to them.
        NetLinkerManager.Http_Get_Bytes_Sign("mobile/trigger_events", (jd) =>
        {
            Singleton<StreetDataMgr>.Instance.UpDataPhoneNpcRoleVoDirMessageState(jd["data"]);
            Singleton<EventManager>.Instance.DispatchEvent(EventID.PhoneNewEvent, jd["data"]);
        });
    }

    #endregion 手机
    #endregion 街区
}
