/*
 * Plain holder for one pending purchase, filled by the plugin Pay methods; Product_Price is yuan
 * in ALIGAMEPlugin and GIONEEPlugin but cents in BILIBILIPlugin and COOLPADPlugin.
 */
using UnityEngine;

public class PluginPayVo{
    //支付信息
	public string Product_Id;//物品ID
    public string Product_Name;//物品名称
    public string Product_Price;//支付元数
    public string Product_Desc;//物品简介

    public PluginPayVo(string Product_Id, string Product_Name, string Product_Price, string Product_Desc)
    {
        this.Product_Id = Product_Id;
        this.Product_Name = Product_Name;
        this.Product_Price = Product_Price;
        this.Product_Desc = Product_Desc;
    }
}
