/*
 * Applies friend circle replies to the current girl's Girl_pylist, indexed by the post's 1-based
 * Day minus one, so Day 3 updates entry 2.
 */
using ProtoDate;
using UnityEngine;
namespace ExecuteFunc{
	public class FriendHanlder
	{
		
		public static void STC_Friend(byte[] buffer)
		{
            TimeCount.Instance.StartComputePY();
            // The stored choice is the selected order plus one, so order 0 is saved as 1.
            GameMain.m_GirlBinaryData.Girl_pylist[FriendCircle.Instance.PYMesFrameScript.NowFrendMessageScript.Day-1].choose = (byte)(FriendCircle.Instance.BySelectOrderId + 1);
		}

        public static void STC_FriendGood(byte[] buffer)
        {
            FriendCircle.Instance.PYMesFrameScript.NowFrendMessageScript.FriendLveWordScript.PlayerGood();
            GameMain.m_GirlBinaryData.Girl_pylist[FriendCircle.Instance.PYMesFrameScript.NowFrendMessageScript.Day-1].good = 1;
            FriendCircle.Instance.bHasClickSend = false;
        }

        public static void STC_FrRightNow(byte[] buffer)
        {
            GameMain.m_RoleData.Gem -= 1;
            TimeCount.Instance.RecvPYImmediately();
        }
	}
}
