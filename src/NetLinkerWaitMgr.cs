using UnityEngine;

/// <summary>
/// 等待界面, 第一次使用时创建
/// </summary>
public class NetLinkerWaitMgr : MonoBehaviour
{
    private static NetLinkerWaitMgr m_instance;

    public static NetLinkerWaitMgr instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new GameObject("NetLinkerWaitMgr").AddComponent<NetLinkerWaitMgr>();
            }
            return m_instance;
        }
    }

    //关闭该名字的等待界面
    public void EndWaitUI(string name)
    {
        Destroy(GameObject.Find(name));
    }
}
