/*
 * Sets each girl's lock marker from GameMain.m_GirlInfo.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 选妹纸界面的妹纸列表
/// </summary>
public class GirlSetGirls : MonoBehaviour
{
    public List<GirlItem> List_Girls = new List<GirlItem>();

    //按女孩信息显示各妹纸, 没解锁的挂锁
    public void CreateGirls()
    {
        // Stops at the shorter list: with 5 items and 3 infos, only the first 3 are updated.
        for (int i = 0; i < List_Girls.Count && i < GameMain.m_GirlInfo.Count; i++)
        {
            List_Girls[i].LockObj.SetActive(GameMain.m_GirlInfo[i].Lock == 0);
        }
    }
}
