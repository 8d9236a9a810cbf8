/*
 * Shows a rewarded-video button only while a video is available, and grants 2000 coins after a
 * successful play.
 */
using DG.Tweening;
using UI;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class VideoIcon : MonoBehaviour
{
	public Text txtCoinValue;

	public void OnShow(int coin)
	{
		gameObject.SetActive(MonoPersistent<VideoRewardControl>.Instance.IsVideoAvailable());
		// The label shows the fixed 2000 reward, the same amount that OnClick grants.
		txtCoinValue.text = string.Format("+{0}", Service<CommonService>.Instance.FormatNumber(2000));
	}

	public void OnClick()
	{
		MonoPersistent<VideoRewardControl>.Instance.PlayVideo(() =>
		{
			MonoPersistent<GameController>.Instance.AddCoin(2000);
			MonoPersistent<GoogleAnalytic>.Instance.LogEvent(AnalyticEventDefine.VideoReward);
		},
		(error) =>
		{
			// Error types other than the two handled here produce no message.
			switch (error)
			{
				case VideoErrorType.NotAvailable:
					UIController.Instance.Notify("Video not available", null);
					break;
				case VideoErrorType.NotSuccess:
					UIController.Instance.Notify("Video was skipped", null);
					break;
			}
		});
	}
}
