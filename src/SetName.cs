using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 起名界面, 在Girls/SetNameCanvas上
/// </summary>
public class SetName : MonoBehaviour
{
    public Text TintText;//名字重复的提示
}
