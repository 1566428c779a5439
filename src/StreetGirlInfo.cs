/// <summary>
/// 街区npc女孩信息(street的npc项)
/// </summary>
public class StreetGirlInfo
{
    public int girlid;
}
