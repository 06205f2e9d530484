/*
 * Shows the sale car's name and cost from the car table. A completed payment marks the car bought
 * and saves; a failed one shows a toast and leaves the popup open.
 */
using UnityEngine;

/// <summary>
/// The sale popup: the car on sale (car saleIdx + 3) and its price, bought through the store.
/// </summary>
public class SaleWin : WindowBase
{
	internal SaleView gameView;

	int CarIdx
	{
		// A saleIdx of 0 gives car 3 and 1 gives car 4, and the pay item is named the same way:
		// car3 or car4.
		get { return Singleton<GameDataManager>.Instance.gameSetting.saleIdx + 3; }
	}

	protected override void Register()
	{
		gameView = (SaleView)view;
		UIEventListener.Get(gameView.buyBt).onClick += OnBuy;
		UIEventListener.Get(gameView.closeBt).onClick += OnClose;
	}

	public override void Show()
	{
		base.Show();
		CarItemData car = CSVData.instance.carItemData[CarIdx];
		gameView.carNameLabel.text = car.name;
		gameView.priceLabel.text = car.cost.ToString();
	}

	void OnBuy(GameObject go)
	{
		if (!Platform.Pay("car" + CarIdx))
		{
			Platform.ToastShort("Purchase not completed");
			return;
		}
		Singleton<GameDataManager>.Instance.playerData.hasBoughtCar[CarIdx] = true;
		Singleton<GameDataManager>.Instance.Save();
		Hide();
	}

	void OnClose(GameObject go)
	{
		Hide();
	}
}
