/*
 * Handlers for the study cycle: start, finish and reward claim. StudyData.starttime moves through
 * three values across them: the start timestamp, then 1 once the study is finished with type 0 or
 * 2, then 0 together with worknum after the reward is claimed. List_SM is indexed by num - 1, so
 * study numbers count from 1. Each handler advances the guide only when the guide is on its own
 * matching step.
 */
using ProtocolBuffer;

namespace ExecuteFunc
{
    class StudyHanlder
    {
        #region STC_StartStudy 开始研究返回
        public static void STC_StartStudy(byte[] buffer)
        {
            ProtoStudy.STC_StartStudy p = new ProtoStudy.STC_StartStudy();
            Serializer.Deserialize(p, buffer);

            GameMain.m_RoleData.BinaryData.StudyData.worknum = p.num;
            GameMain.m_RoleData.BinaryData.StudyData.starttime = p.timeStamp;

            //研究次数增加
            StudyPanel.Instance.StudyCountAdd();

            StudyPanel.Instance.bClickStudyBtn = false;

            // Subscribers send a finish request with type 2 at once, and STC_FilishStudy handles
            // type 2 the same way as type 0.
            if (UISubscriptionPage.IsSubscribe())
            {
                ProtoStudy.CTS_FilishStudy cf = new ProtoStudy.CTS_FilishStudy();
                cf.type = 2;
                cf.num = p.num;
                ManagerScript.Instance.m_ClientNetwork.Send(cf, (int)Network_Cmd.Study, (int)Network_Study.CTS_FilishStudy);
            }

            // Every mission slot refreshes its work state, but only while the panel is active.
            if (StudyPanel.Instance.gameObject.activeSelf)
            {
                for (int i = 0; i < StudyPanel.Instance.StudyMissionsScript.List_SM.Count; i++)
                {
                    StudyPanel.Instance.StudyMissionsScript.List_SM[i].WorkState();
                }
            }
            if (Commons.Instance.byGuideStep == (int)GuideStep.SetOneEnd)
            {
                Commons.Instance.GuideCanvasScript.NextStep();
            }
        }
        #endregion

        #region STC_FilishStudy 结束研究返回
        public static void STC_FilishStudy(byte[] buffer)
        {
            ProtoStudy.STC_FilishStudy p = new ProtoStudy.STC_FilishStudy();
            Serializer.Deserialize(p, buffer);

            // Types 0 and 2 complete the study; any other type calls VedioDown on the slot
            // instead.
            if (p.type == 0 || p.type == 2)
            {
                GameMain.m_RoleData.BinaryData.StudyData.starttime = 1;
                if (StudyPanel.Instance.gameObject.activeSelf)
                {
                    StudyPanel.Instance.StudyMissionsScript.List_SM[p.num - 1].GetImmiditly();
                }
            }
            else
            {
                StudyPanel.Instance.StudyMissionsScript.List_SM[p.num - 1].VedioDown();
            }
            if (Commons.Instance.byGuideStep == (int)GuideStep.StudyLookEnd)
            {
                Commons.Instance.GuideCanvasScript.NextStep();
            }
        }
        #endregion

        #region STC_GetStudy 领取研究奖励返回
        public static void STC_GetStudy(byte[] buffer)
        {
            ProtoStudy.STC_GetStudy p = new ProtoStudy.STC_GetStudy();
            Serializer.Deserialize(p, buffer);
            GameMain.m_RoleData.BinaryData.StudyData.starttime = 0;
            GameMain.m_RoleData.BinaryData.StudyData.worknum = 0;

            // The reward values go both to the ability points display and to the mission slot, and
            // then the buttons return to normal. With the panel hidden, only the stored data is
            // reset.
            if (StudyPanel.Instance.gameObject.activeSelf)
            {
                StudyPanel.Instance.StudyBilityPointsScript.GetValue(p.num, p.value, p.type1, p.value1, p.type2, p.value2);
                StudyPanel.Instance.StudyMissionsScript.List_SM[p.num - 1].GetReward(p.num, p.value, p.type1, p.value1, p.type2, p.value2);

                StudyPanel.Instance.StudyMissionsScript.NormalBtn();
            }
            if (Commons.Instance.byGuideStep == (int)GuideStep.GetStudyEnd)
            {
                Commons.Instance.GuideCanvasScript.NextStep();
            }
        }
        #endregion
    }
}
