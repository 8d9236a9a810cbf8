/// <summary>
/// Stores the rating prompt state in PlayerSetting. It keeps a counter that defaults to 0 and is
/// raised by a read then a write, and a flag that stays false until ClickRate sets it.
/// </summary>
public class SettingService : Service<SettingService>
{
    const string RatePopupCount = "RatePopupCount";
    const string AlreadyClickRate = "AlreadyClickRate";

    public void IncreaseRatePopupCount()
    {
        int count = GetRatePopupCount();
        count++;
        PlayerSetting.SetInt(RatePopupCount, count);
    }

    public int GetRatePopupCount()
    {
        return PlayerSetting.GetInt(RatePopupCount, 0);
    }

    public bool IsAlreadyClickRate()
    {
        return PlayerSetting.GetBool(AlreadyClickRate, false);
    }

    public void ClickRate()
    {
        PlayerSetting.SetBool(AlreadyClickRate, true);
    }
}
