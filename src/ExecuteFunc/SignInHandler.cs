/*
 * Applies a successful sign-in: marks today as signed, advances the count, queues the reward for
 * the get-item effect, stores the count in PlayerPrefs and refreshes the sign button.
 */
using ProtocolBuffer;

namespace ExecuteFunc
{
    class SignInHandler
    {
        #region STC_SignIn 签到成功
        public static void STC_SignIn(byte[] buffer)
        {
            ProtoSignIn.STC_SignIn p = new ProtoSignIn.STC_SignIn();
            Serializer.Deserialize(p, buffer);
            GameMain.m_RoleData.BinaryData.SigninActivity = 1;

            if (SignCanvas.Instance != null)
            {
                // The slot is chosen by the count before the increment, so with SigninCount 3 the
                // slot arr_signs[3] is marked and the count then becomes 4.
                SignCanvas.Instance.SignsScript.arr_signs[(int)GameMain.m_RoleData.BinaryData.SigninCount].HasSigned();
            }
            GameMain.m_RoleData.BinaryData.SigninCount++;
            Commons.GetItem gi = new Commons.GetItem();
            gi.id = p.id;
            gi.count = p.count;

            // After the increment, counts 4 and 18 flag a guide on an open sign canvas, but only
            // once the tutorial is finished.
            if (GameMain.m_RoleData.BinaryData.SigninCount == 4 || GameMain.m_RoleData.BinaryData.SigninCount == 18)
            {
                if (Commons.Instance.byGuideStep >= 210 && SignCanvas.Instance != null)//引导完成
                {
                    SignCanvas.Instance.bCreateGuild = true;
                }
            }
            // The reward is queued before CreateGetItemEffect runs, so the effect is created with
            // it already in the list.
            Commons.Instance.List_GetItem.Add(gi);
            //创建特效
            Commons.Instance.CreateGetItemEffect();
            UnityEngine.PlayerPrefs.SetInt("SignCount", (int)GameMain.m_RoleData.BinaryData.SigninCount);
            MainBtnsCtr.Instance.SignBtnScript.SetSign();
        }
        #endregion
    }
}
