using UnityEngine;

/// <summary>
/// 一条朋友圈, Day从1起
/// </summary>
public class FrendMessage : MonoBehaviour
{
    public int Day;
    public FriendLveWord FriendLveWordScript;
}
