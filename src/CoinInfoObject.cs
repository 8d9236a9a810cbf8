/*
 * Keeps coin, star and level labels in step with GameData: OnShow fills all three at once, and the
 * listeners added in Start refresh one label whenever its change event is notified. OpenShop opens
 * the shop popup.
 */
using DG.Tweening;
using UI;
using UnityEngine;
using UnityEngine.UI;
using Common;

public class CoinInfoObject : Element
{
	public Text txtCoin;
	public Text txtStar;
	public Text txtLevel;

	// Use this for initialization
	void Start()
	{
		EventNotifier<CommonEvent>.Instance.Listen(CommonEvent.ChangeCoin, () => {
			UpdateCoin();
		});

		EventNotifier<CommonEvent>.Instance.Listen(CommonEvent.ChangeStar, () => {
			UpdateStar();
		});

		EventNotifier<CommonEvent>.Instance.Listen(CommonEvent.ChangeLevel, () => {
			UpdateLevel();
		});
	}

	public override void OnShow(params object[] param)
	{
		UpdateCoin();
		UpdateStar();
		UpdateLevel();
    }

	void UpdateCoin()
	{
		// Each label may be left unassigned in the scene; its update is then skipped.
		if (txtCoin != null)
		{
			txtCoin.text = Service<CommonService>.Instance.FormatNumber(GameData.getInstance().coin);
		}
	}

	void UpdateStar()
	{
		if (txtStar != null)
		{
			txtStar.text = GameData.getInstance().myStar.ToString();
		}
	}

	void UpdateLevel()
	{
		if (txtLevel != null)
		{
			// A level of 3 is shown as Lv3.
			txtLevel.text = string.Format("Lv{0}", GameData.getInstance().myLevel);
		}
	}

	public void OpenShop()
	{
		UIController.Instance.ShowPopup<ShopPopup>();
	}
}
