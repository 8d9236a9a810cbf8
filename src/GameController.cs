/*
 * Adds coin to the saved total, where a negative amount subtracts, then notifies ChangeCoin
 * listeners.
 */
using Common;

public class GameController : MonoPersistent<GameController>
{
    public void AddCoin(int coin)
    {
        GameData.getInstance().coin += coin;
        EventNotifier<CommonEvent>.Instance.Notify(CommonEvent.ChangeCoin);
    }
}
