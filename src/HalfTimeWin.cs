using UnityEngine;

/// <summary>
/// Half time: the score so far; continue plays the second half.
/// </summary>
public class HalfTimeWin : WindowBase
{
	protected override void Register()
	{
		UIEventListener.Get(((HalfTimeView)view).continueBt).onClick += OnContinue;
	}

	public override void Show()
	{
		base.Show();
		GameSession session = GameManager.instance.gameSession;
		((HalfTimeView)view).scoresLabel.text = session.blueScores + " : " + session.redScores;
	}

	public override void OnEscape()
	{
		OnContinue(null);
	}

	void OnContinue(GameObject go)
	{
		Singleton<UIManager>.Instance.ChangeToNextWin(WindowName.GameWin);
		GameManager.instance.EndHalfTime();
	}
}
