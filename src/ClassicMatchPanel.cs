using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Searching for a classic opponent: shows the court's fee and prize, then after three seconds
/// takes the fee and starts the match.
/// </summary>
public class ClassicMatchPanel : MonoBehaviour
{
	public Text _feeText;
	public Text _prizeText;

	public void SetIndex(int index)
	{
		GameManager.share.sceneID = index + 1;
		_feeText.text = GlobalData.share.GetClassicEntryFee(index).ToString("N0");
		_prizeText.text = GlobalData.share.GetClassicPrize(index).ToString("N0");
		GameSoundController.share.PlayFinding(0);
		GameBMGController.share.PlaySearching();
		StartCoroutine(Match(index));
	}

	IEnumerator Match(int index)
	{
		yield return new WaitForSeconds(3);
		GlobalData.share.AddUserMoney(MoneyType.Coin, -GlobalData.share.GetClassicEntryFee(index));
		GameSceneManager.share.GotoClassicModel();
	}
}
