/*
 * The sale popup's car name and price labels and its buy and close buttons.
 */
using UnityEngine;

public class SaleView : WindowView
{
	public UILabel carNameLabel;
	public UILabel priceLabel;
	public GameObject buyBt;
	public GameObject closeBt;
}
