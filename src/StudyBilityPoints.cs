/*
 * Writes plus-prefixed gains into text fields, each indexed by attribute type minus one.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 研究得到的属性点, 按属性类型1-4
/// </summary>
public class StudyBilityPoints : MonoBehaviour
{
    public Text[] arr_AddText;

    //显示本次各属性的增加
    public void GetValue(byte num, ushort value, byte type1, ushort value1, byte type2, ushort value2)
    {
        // Types are one-based, so type 3 writes arr_AddText[2]; if two types match, the later
        // line's value is the one shown.
        arr_AddText[num - 1].text = "+" + value;
        arr_AddText[type1 - 1].text = "+" + value1;
        arr_AddText[type2 - 1].text = "+" + value2;
    }
}
