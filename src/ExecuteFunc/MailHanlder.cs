/*
 * Handles mail replies from the server. STC_MailRead and STC_GetMailItem update the list cached on
 * MailBtnScript and the open MailPanel by index. STC_NewMail ignores its message contents and
 * reloads the whole list over HTTP. The panel lists mails in reverse order of List_Mails.
 */
using LitJson;
using ProtoMail;
using System.Collections.Generic;
using UnityEngine;
namespace ExecuteFunc
{
	public class MailHanlder{

		public static void STC_GetMail(byte[] buffer)
		{
			STC_GetMail _STC_GM = new STC_GetMail();
			ProtocolBuffer.Serializer.Deserialize(_STC_GM, buffer, 0);
		}

		public static void STC_MailRead(byte[] buffer)
		{
			STC_MailRead _STC_MR = new STC_MailRead();
			ProtocolBuffer.Serializer.Deserialize(_STC_MR, buffer, 0);
			MainBtnsCtr.Instance.MailBtnScript.List_Mails[_STC_MR.index].read = 1;
			if (MailPanel.Instance != null)
			{
				// Panel rows run backwards: with 5 mails, index 1 maps to row 5-1-1 = 3.
				MailPanel.Instance.MailsScript.List_Mail[MailPanel.Instance.MailsScript.List_Mail.Count-1-_STC_MR.index].CheckedMail();
			}
		}

		public static void STC_GetMailItem(byte[] buffer)
		{
			STC_GetMailItem _STC_GMI = new STC_GetMailItem();
			ProtocolBuffer.Serializer.Deserialize(_STC_GMI, buffer, 0);
			if (MailPanel.Instance != null)
			{
                MailPanel.Instance.MailsScript.ResetId(_STC_GMI.index);
			}
		}

		
        public static void STC_NewMail(byte[] buffer)
        {
            STC_NewMail _STC_NewMail = new STC_NewMail();
            ProtocolBuffer.Serializer.Deserialize(_STC_NewMail, buffer, 0);
            // The callback takes the data field, turns it into JSON text and back into Mail_Data
            // objects, and replaces List_Mails. It then refreshes an open panel and calls
            // MailCount with 0.
            DELE_VOID_JsonData funcs = jd =>
                                              {
                                                  JsonData jdData = jd["data"];
                                                  MainBtnsCtr.Instance.MailBtnScript.List_Mails.Clear();
                                                  MainBtnsCtr.Instance.MailBtnScript.List_Mails =
                                                      LitJson.JsonMapper
                                                              .ToObject
                                                              <List<ProtoMail.Mail_Data>>
                                                              (LitJson.JsonMapper.ToJson(jdData));
                                                  if (MailPanel.Instance != null)
                                                  {
                                                      MailPanel.Instance.MailsScript.ResetMails();
                                                  }
                                                  MainBtnsCtr.Instance.MailBtnScript.MailCount(0);
                                              };
            NetLinkerManager.Http_Get_Bytes_Sign("user/mails", funcs, null, 5, true);
        }
	}

}
