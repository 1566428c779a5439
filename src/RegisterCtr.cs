/*
 * Clears the first input field and sets the title for either registering or resetting a password,
 * chosen by the isRegis flag.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 注册与找回密码界面
/// </summary>
public class RegisterCtr : MonoBehaviour
{
    public GetElement mGetElement;

    public void OpenView(bool isRegis)
    {
        mGetElement.getGameObject(0).GetComponent<InputField>().text = string.Empty;
        mGetElement.getText(0).text = isRegis ? "注册" : "重置密码";
    }
}
