/*
 * Option pickers that cycle with wrap-around. SelectButtons steps currentSelectedIdx left or right
 * through contentCandidate and shows the chosen text. After each step, SelectRulesButton tells its
 * SelectArenaButton. The arena picker then limits itself: rules index 2 forces candidate 3 with
 * stepping off, and any other rules index cycles among the first three candidates.
 */
using UnityEngine;
public class SelectArenaButton : SelectButtons
{
	public SelectRulesButton rulesBt;
	public void OnSelectRulesBtChange()
	{
		if (this.rulesBt.currentSelectedIdx == 2)
		{
			// With selectNum 1, both click handlers return at once, so candidate 3 stays fixed.
			this.selectNum = 1;
			this.currentSelectedIdx = 3;
		}
		else
		{
			this.selectNum = 3;
			// Keeps the index within 0 to 2 when leaving the single-option state. For example, 3
			// becomes 0.
			this.currentSelectedIdx %= this.selectNum;
		}
		this.SetContent();
	}
	/// <summary>
	/// Does not call base.Start, so selectNum comes only from OnSelectRulesBtChange and not from
	/// the candidate count.
	/// </summary>
	public override void Start()
	{
		this.OnSelectRulesBtChange();
	}
}
public class SelectButtons : MonoBehaviour
{
	public int currentSelectedIdx;
	public string[] contentCandidate;
	public UILabel contentLabel;
	protected int selectNum;
	public virtual void Start()
	{
		this.selectNum = this.contentCandidate.Length;
		this.SetContent();
	}
	protected void SetContent()
	{
		this.contentLabel.text = this.contentCandidate[this.currentSelectedIdx];
	}
	public virtual void LeftButtonClick()
	{
		if (this.selectNum == 1)
		{
			return;
		}
		// Adding selectNum-1 instead of subtracting 1 keeps the value non-negative. With 3
		// options, 0 steps left to 2.
		this.currentSelectedIdx = (this.currentSelectedIdx + this.selectNum - 1) % this.selectNum;
		this.SetContent();
	}
	public virtual void RightButtonClick()
	{
		if (this.selectNum == 1)
		{
			return;
		}
		this.currentSelectedIdx = (this.currentSelectedIdx + 1) % this.selectNum;
		this.SetContent();
	}
}
public class SelectRulesButton : SelectButtons
{
	public SelectArenaButton arenaBts;
	public override void LeftButtonClick()
	{
		base.LeftButtonClick();
		this.arenaBts.OnSelectRulesBtChange();
	}
	public override void RightButtonClick()
	{
		base.RightButtonClick();
		this.arenaBts.OnSelectRulesBtChange();
	}
}
