/// <summary>
/// String keys naming change events for coin, star and level values.
/// </summary>
public class CommonEvent
{
    public const string ChangeCoin = "ChangeCoin";
    public const string ChangeStar = "ChangeStar";
    public const string ChangeLevel = "ChangeLevel";
}
