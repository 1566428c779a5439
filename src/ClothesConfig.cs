/*
 * Plain data record for one outfit: its ID, image name and head position string.
 */
using UnityEngine;

public class ClothesConfig {
    //服装ID
    public int DressID;
    //服装图片名
    public string DressImgName; 
    //头部坐标
    public string DressHeadPos;
}
