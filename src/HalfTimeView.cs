/*
 * HalfTimeWin writes the score here as blue : red and hooks continue.
 */
using UnityEngine;

public class HalfTimeView : WindowView
{
	public UILabel scoresLabel;
	public GameObject continueBt;
}
