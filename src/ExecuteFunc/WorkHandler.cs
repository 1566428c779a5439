/*
 * Handlers for the work cycle, keeping GameMain.m_RoleData.BinaryData.Work_List in step with
 * WorkPanel. Opening a work appends a GZ_Data entry with starttime 0. Starting sets the server
 * timestamp, finishing with type 0 or 2 sets it to 1, and paying resets it to 0. List entries are
 * found by worknum, while panel slots use num - 1. After applying its reply, each handler clears
 * WorkPanel.bIsWorkBtn, which STC_OpenWork does only when the panel exists.
 */
using ProtocolBuffer;

namespace ExecuteFunc
{
    class WorkHandler
    {
        #region STC_OpenWork 打开工作返回
        public static void STC_OpenWork(byte[] buffer)
        {
            ProtoWork.STC_OpenWork p = new ProtoWork.STC_OpenWork();
            Serializer.Deserialize(p, buffer);

            ProtoLogin.GZ_Data gd = new ProtoLogin.GZ_Data();
            gd.worknum = p.num;
            gd.starttime = 0;
            // The entry is appended whether or not the panel is open. A second open reply for the
            // same num adds a duplicate, and the lookups in the other handlers take the first
            // match.
            GameMain.m_RoleData.BinaryData.Work_List.Add(gd);
            if (WorkPanel.Instance != null)
            {
                WorkPanel.Instance.WorkMissionsScript.List_WMS[p.num - 1].OpenWork();
                WorkPanel.Instance.WorkMissionsScript.List_WMS[p.num - 1].WorkState();
                WorkPanel.Instance.bIsWorkBtn = false;
            }
        }
        #endregion

        #region STC_StartWork 开始工作返回
        public static void STC_StartWork(byte[] buffer)
        {
            ProtoWork.STC_StartWork p = new ProtoWork.STC_StartWork();
            Serializer.Deserialize(p, buffer);

            // Only the first entry with a matching worknum is updated. With no match the list
            // stays unchanged, yet the work count and the panel still change below.
            for (int i = 0; i < GameMain.m_RoleData.BinaryData.Work_List.Count; i++)
            {
                if (GameMain.m_RoleData.BinaryData.Work_List[i].worknum == p.num)
                {
                    GameMain.m_RoleData.BinaryData.Work_List[i].starttime = p.timeStamp;
                    break;
                }
            }
            WorkPanel.Instance.WorkMissionsScript.bHasWork = true;

            // The finish request uses type 2, which STC_FilishWork handles the same way as type 0.
            if (UISubscriptionPage.IsSubscribe())
            {
                ProtoWork.CTS_FilishWork cf = new ProtoWork.CTS_FilishWork();
                cf.type = 2;
                cf.num = p.num;
                // Subscribers finish work at once.
                ManagerScript.Instance.m_ClientNetwork.Send(cf, (int)Network_Cmd.Work, (int)Network_Work.CTS_FilishWork);
            }

            for (int i = 0; i < WorkPanel.Instance.WorkMissionsScript.List_WMS.Count; i++)
            {
                WorkPanel.Instance.WorkMissionsScript.List_WMS[i].WorkState();
            }
            // Work_Count is increased before SetWorkCount runs, so the panel shows the new total.
            GameMain.m_RoleData.BinaryData.Work_Count++;
            WorkPanel.Instance.SetWorkCount();

            WorkPanel.Instance.bIsWorkBtn = false;
        }
        #endregion

        #region STC_FillishWork 结束工作返回
        public static void STC_FilishWork(byte[] buffer)
        {
            ProtoWork.STC_FilishWork p = new ProtoWork.STC_FilishWork();
            Serializer.Deserialize(p, buffer);
            // type 1 calls VedioDown instead. Any other type changes neither the data nor the
            // slot, yet the button flag and the guide check still run.
            if (p.type == 0 || p.type == 2)
            {
                for (int i = 0; i < GameMain.m_RoleData.BinaryData.Work_List.Count; i++)
                {
                    if (GameMain.m_RoleData.BinaryData.Work_List[i].worknum == p.num)
                    {
                        GameMain.m_RoleData.BinaryData.Work_List[i].starttime = 1;
                        break;
                    }
                }
                WorkPanel.Instance.WorkMissionsScript.List_WMS[p.num - 1].GetImmiditly();
            }
            else if (p.type == 1)
            {
                WorkPanel.Instance.WorkMissionsScript.List_WMS[p.num - 1].VedioDown();
            }
            WorkPanel.Instance.bIsWorkBtn = false;
            if (Commons.Instance.byGuideStep == (int)GuideStep.WorkLookEnd)
            {
                Commons.Instance.GuideCanvasScript.NextStep();
            }
        }
        #endregion

        #region STC_PayWork 赔付工作返回
        public static void STC_PayWork(byte[] buffer)
        {
            ProtoWork.STC_PayWork p = new ProtoWork.STC_PayWork();
            Serializer.Deserialize(p, buffer);

            // Setting starttime to 0 and bHasWork to false returns the work to its unstarted
            // state. The slot buttons are reset only while the panel is active.
            for (int i = 0; i < GameMain.m_RoleData.BinaryData.Work_List.Count; i++)
            {
                if (GameMain.m_RoleData.BinaryData.Work_List[i].worknum == p.num)
                {
                    GameMain.m_RoleData.BinaryData.Work_List[i].starttime = 0;
                    break;
                }
            }
            WorkPanel.Instance.WorkMissionsScript.bHasWork = false;

            if (WorkPanel.Instance.gameObject.activeSelf)
            {
                for (int i = 0; i < WorkPanel.Instance.WorkMissionsScript.List_WMS.Count; i++)
                {
                    WorkPanel.Instance.WorkMissionsScript.List_WMS[i].BtnNormal();
                }
            }
            if (Commons.Instance.byGuideStep == (int)GuideStep.GetWorkEnd)
            {
                Commons.Instance.GuideCanvasScript.NextStep();
            }
            if (WorkPanel.Instance.gameObject.activeSelf)
            {
                WorkPanel.Instance.WorkMissionsScript.List_WMS[p.num - 1].NormalState();
            }
            WorkPanel.Instance.bIsWorkBtn = false;
        }
        #endregion
    }
}
