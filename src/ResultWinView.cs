using UnityEngine;

public class ResultWinView : WindowView
{
	public GameObject nextBt;
}
