/*
 * Fills one item display from a PropVo. It loads the icon, shows the marker object only for type
 * "1", and colours the rarity label and the name by the ClothesType parsed from Level. Each UI
 * reference is optional and skipped when unassigned.
 */
using UnityEngine;
using UnityEngine.UI;


public class ItemSetProvideData : MonoBehaviour {

    public RawImage mIcon;
    public Text mTypeName;
    public Text mName;
    public GameObject misTatter;

  public   void SetProvideData(PropVo mPropVo) {
        if (mIcon)
        {
            UIResourceLoadMgr.LoadAsset_Texture(mPropVo.Icon, null, mIcon);
        }

        string propType = mPropVo.Type;

        if (misTatter) { 
        if(propType.Equals("1"))
        {
            misTatter.SetActive(true);
        }
        else { misTatter.SetActive(false); }
        }
        ClothesType clothesType = ClothesType.putong;
        //最后设置这个物品的服装类型
        if (!string.IsNullOrEmpty(mPropVo.Level) && System.Enum.IsDefined(typeof(ClothesType), int.Parse(mPropVo.Level)))
        {
            clothesType = (ClothesType)int.Parse(mPropVo.Level);
        }

        // This grey is the default and is also kept for unknow, which leaves the label text empty.
        Color currncolor = new Color(0.39f, 0.39f, 0.39f);
        string currstr = string.Empty;
        switch (clothesType)
        {
            case ClothesType.unknow:
                break;
            case ClothesType.putong:
                currstr = "普通";
                currncolor = new Color(0.39f, 0.39f, 0.39f);
                break;
            case ClothesType.shishi:
                currstr = "史诗";
                currncolor = new Color(0.61f, 0.36f, 0.97f);
                break;
            case ClothesType.chuanshuo:
                currstr = "传说";
                currncolor = new Color(0.98f, 0.67f, 0.086f);
                break;
            case ClothesType.xianding:
                currstr = "限定";
                currncolor = new Color(0.98f, 0.3f, 0.17f);
                break;
            default:
                break;
        }
        if (mTypeName)
        {
            mTypeName.text = currstr;
            mTypeName.color = currncolor;
        }
        if (mName)
        {
            mName.text = mPropVo.Name;
            mName.color = currncolor;
        }
	}

}
