/// <summary>
/// Holds one player's row on the match result screen. SetData writes the name and four integer
/// stats as plain text. SetMvp only turns the MVP sprite on, and nothing here turns it off again.
/// </summary>
public class Result_Data : UnityEngine.MonoBehaviour
{
	public UILabel nameTxt;
	public UILabel scoresTxt;
	public UILabel goalTxt;
	public UILabel killTxt;
	public UILabel damageTxt;
	public UISprite mvpSprite;
	public void SetData(string name, int score, int goal, int kill, int damage)
	{
		this.nameTxt.text = name;
		this.scoresTxt.text = score.ToString();
		this.goalTxt.text = goal.ToString();
		this.killTxt.text = kill.ToString();
		this.damageTxt.text = damage.ToString();
	}
	public void SetMvp()
	{
		this.mvpSprite.enabled = true;
	}
}
