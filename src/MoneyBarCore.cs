/*
 * Shows the top money bar. Each frame, Update rewrites coin and cash with group separators and
 * energy as count/max. It shows the cooldown timer only while energy is in cooldown. The three
 * buttons activate the shop object found in Awake and open a shop panel by number.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MoneyBarCore : MonoBehaviour
{
	public Text _coinText;
	public Text _cashText;
	public Text _energyText;
	public Text _energyCDText;
	public GameObject _shop;


	void Awake()
	{
		// Replaces any inspector value with the Shop child of the canvas found by tag.
		_shop = GameObject.FindGameObjectWithTag("Canvas")
			.transform.Find("Shop").gameObject;
	}


	void Start()
	{
	}

	IEnumerator Timer()
	{
		while (true)
		{
			// The delay is multiplied by Time.timeScale, and WaitForSeconds also runs on scaled
			// time.
			yield return new WaitForSeconds(Time.timeScale * 0.2f);
			_coinText.text = GlobalData.share.GetUserMoney(MoneyType.Coin).ToString();
			_cashText.text = GlobalData.share.GetUserMoney(MoneyType.Cash).ToString();
		}
	}

	void Update()
	{
		_coinText.text = GlobalData.share.GetUserMoney(MoneyType.Coin).ToString("N0");
		_cashText.text = GlobalData.share.GetUserMoney(MoneyType.Cash).ToString("N0");
		_energyText.text = EnergyAssistant.share.EnergyCount + "/" +
		                   EnergyAssistant.share.energyMax;
		// The cooldown text is hidden outside cooldown, so no old time stays visible.
		if (EnergyAssistant.share.IsInCD())
		{
			_energyCDText.gameObject.SetActive(true);
			_energyCDText.text = EnergyAssistant.share.GetTimeStr();
		}
		else
		{
			_energyCDText.gameObject.SetActive(false);
		}
	}

	public void AddCoin()
	{
		GameSoundController.share.PlayButton();
		_shop.SetActive(true);
		// Each button passes its own panel number: 1 for coin, 2 for cash, 4 for energy.
		ShopPanel.share.OpenPanel(1);
	}

	public void AddCash()
	{
		GameSoundController.share.PlayButton();
		_shop.SetActive(true);
		ShopPanel.share.OpenPanel(2);
	}

	public void AddEnergy()
	{
		GameSoundController.share.PlayButton();
		_shop.SetActive(true);
		ShopPanel.share.OpenPanel(4);
	}
}
