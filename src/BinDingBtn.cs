/*
 * Popup handlers: binding asks SettingBtn to open its view and then closes this popup by
 * destroying its object.
 */
using UnityEngine;


public class BinDingBtn : MonoBehaviour
{

    public void OnClickBinDing()
    {
        SettingBtn.Instance.OpenBinDing();
        OnClickClose();
    }

    public void OnClickClose()
    {
        Destroy(gameObject);
    }

}
