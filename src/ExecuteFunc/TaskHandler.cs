/*
 * Handlers for the current girl's task cycle, writing to GameMain.m_GirlBinaryData.TaskData.
 * starttime holds the start timestamp, then 1 once the task is finished with type 0 or 2, then 0
 * after the reward is claimed. MissionPanel slots in List_MI are indexed by num - 1. Each handler
 * advances the guide only when the guide is on its matching step, and the slot calls mostly run
 * only while the panel is active.
 */
using ProtocolBuffer;

namespace ExecuteFunc
{
    class TaskHandler
    {
        #region STC_StartTask 开始任务返回
        public static void STC_StartTask(byte[] buffer)
        {
            ProtoTask.STC_StartTask p = new ProtoTask.STC_StartTask();
            Serializer.Deserialize(p, buffer);

            GameMain.m_GirlBinaryData.TaskData.worknum = p.num;
            GameMain.m_GirlBinaryData.TaskData.starttime = p.timestamp;

            // The finish request uses type 2, which STC_FilishTask handles the same way as type 0.
            if (UISubscriptionPage.IsSubscribe())
            {
                ProtoTask.CTS_FilishTask ct = new ProtoTask.CTS_FilishTask();
                ct.type = 2;
                ct.num = p.num;
                // Subscribers finish a task at once.
                ManagerScript.Instance.m_ClientNetwork.Send(ct, (int)Network_Cmd.Task, (int)Network_Task.CTS_FilishTask);
            }

            if (MissionPanel.Instance.gameObject.activeSelf)
            {
                // type 0 calls ReduceNum on its own slot; type 1 leaves the slot alone and only
                // affects the counters below.
                if (p.type == 0)
                {
                    MissionPanel.Instance.MissionsScript.List_MI[p.num - 1].ReduceNum();
                }
                else if (p.type == 1)
                {

                }

                for (int i = 0; i < MissionPanel.Instance.MissionsScript.List_MI.Count; i++)
                {
                    MissionPanel.Instance.MissionsScript.List_MI[i].WorkState();
                }
            }

            // For type 1, num 1 to 8 picks which of eight per-kind counters in role data grows by
            // one; for example, num 3 increases wg_add. Any other num changes no counter.
            if (p.type == 1)
            {
                switch (p.num)
                {
                    case 1:
                        GameMain.m_RoleData.BinaryData.ds_add++;
                        break;
                    case 2:
                        GameMain.m_RoleData.BinaryData.zf_add++;
                        break;
                    case 3:
                        GameMain.m_RoleData.BinaryData.wg_add++;
                        break;
                    case 4:
                        GameMain.m_RoleData.BinaryData.hc_add++;
                        break;
                    case 5:
                        GameMain.m_RoleData.BinaryData.hylg_add++;
                        break;
                    case 6:
                        GameMain.m_RoleData.BinaryData.yy_add++;
                        break;
                    case 7:
                        GameMain.m_RoleData.BinaryData.dl_add++;
                        break;
                    case 8:
                        GameMain.m_RoleData.BinaryData.yh_add++;
                        break;
                }
            }
            if (Commons.Instance.byGuideStep == (int)GuideStep.SetMissionEnd)
            {
                Commons.Instance.GuideCanvasScript.NextStep();
            }
        }
        #endregion

        #region STC_FilishTask 结束工作返回
        public static void STC_FilishTask(byte[] buffer)
        {
            ProtoTask.STC_FilishTask p = new ProtoTask.STC_FilishTask();
            Serializer.Deserialize(p, buffer);
            // Types 0 and 2 mark the task finished; any other type only calls VedioDown. Both slot
            // calls happen only while the panel is active.
            if (p.type == 0 || p.type == 2)
            {
                GameMain.m_GirlBinaryData.TaskData.starttime = 1;
                if (MissionPanel.Instance.gameObject.activeSelf)
                {
                    MissionPanel.Instance.MissionsScript.List_MI[p.num - 1].GetImmiditly();
                }
            }
            else
            {
                if (MissionPanel.Instance.gameObject.activeSelf)
                {
                    MissionPanel.Instance.MissionsScript.List_MI[p.num - 1].VedioDown();
                }
            }
            if (Commons.Instance.byGuideStep == (int)GuideStep.MissionLookEnd)
            {
                Commons.Instance.GuideCanvasScript.NextStep();
            }
        }
        #endregion

        #region STC_GetTask 领取任务奖励返回
        public static void STC_GetTask(byte[] buffer)
        {
            ProtoTask.STC_GetTask p = new ProtoTask.STC_GetTask();
            Serializer.Deserialize(p, buffer);
            // Both fields are reset before any UI call, so the stored task is cleared even when
            // the panel is hidden.
            GameMain.m_GirlBinaryData.TaskData.starttime = 0;
            GameMain.m_GirlBinaryData.TaskData.worknum = 0;

            if (MissionPanel.Instance.gameObject.activeSelf)
            {
                MissionPanel.Instance.MissionsScript.List_MI[p.num - 1].GetReward();
            }
            if (Commons.Instance.byGuideStep == (int)GuideStep.GetMissionEnd)
            {
                Commons.Instance.GuideCanvasScript.NextStep();
            }
        }
        #endregion
    }
}
