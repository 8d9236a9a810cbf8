/// <summary>
/// String constants naming analytics events; each value equals its identifier, giving callers
/// compiler-checked event names.
/// </summary>
public static class AnalyticEventDefine
{
    public const string BuyCoin20000 = "BuyCoin20000";
    public const string BuyCoin80000 = "BuyCoin80000";

    public const string VideoReward = "VideoReward";

    public const string StartGame = "StartGame";
    public const string Win = "Win";
    public const string Lose = "Lose";
    public const string ClickInterstitial = "ClickInterstitial";

    public const string CompleteStage = "CompleteStage";

    public const string ShowRate = "ShowRate";
    public const string ClickRate = "ClickRate";

    public const string ShowShop = "ShowShop";
}
