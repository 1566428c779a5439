/*
 * Two chat replies. STC_WeiLiao starts the wait timer, records new chat data, marks the message as
 * sending and may advance the guide. STC_RightNow takes one gem locally, receives the reply
 * immediately and hides the night object.
 */
using ProtocolBuffer;

namespace ExecuteFunc
{
    public class WeiHandler
    {
        public static void STC_WeiLiao(byte[] buffer)
        {
            MicroChatTwoPanel.Instance.MesFrameScript.StartWaitTime();

            TimeCount.Instance.AddNewWXdata();

            MicroChatTwoPanel.Instance.MesFrameScript.MesSending();

            if (Commons.Instance.byGuideStep == (int)GuideStep.FanWei)
            {
                Commons.Instance.GuideCanvasScript.NextStep();
            }
        }

        public static void STC_RightNow(byte[] buffer)
        {
            ProtoWei.STC_WeiLiao p = new ProtoWei.STC_WeiLiao();
            Serializer.Deserialize(p, buffer);

            GameMain.m_RoleData.Gem -= 1;
            TimeCount.Instance.RecvImmediately();
            MicroChatTwoPanel.Instance.bootNightObj.SetActive(false);

        }

    }
}
