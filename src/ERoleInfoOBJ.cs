/// <summary>
/// 资源条GetElement里各列表的序号
/// </summary>
public enum ERoleInfoOBJ
{
    //getButton
    OBJ_GEMBTN = 0,
    OBJ_COINBTN = 1,
    //getText
    OBJ_GEMVALUE = 0,
    OBJ_COINVALUE = 1,
    OBJ_NAME = 2,
    OBJ_LV = 3,
    //getGameObject
    OBJ_PHONE = 0,
    OBJ_NEWTIPS = 1,
}
