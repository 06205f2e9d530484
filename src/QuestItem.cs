/*
 * Draws one quest row in one of three states chosen by type. Type 0 shows the reward count. Type 1
 * stores value in num and shows the get button with its count. Any other type shows the done
 * marker.
 */
using UnityEngine;
public class QuestItem : MonoBehaviour
{
	public UILabel contentLabel;
	public GameObject doneObj;
	public GameObject getBt;
	public GameObject rewardObj;
	public UILabel rewardNum;
	public UILabel getNum;
	public UILabel progressLabel;
	internal int num;
	public void ShowContent(string content, int type, int value = 0, string progressTxt = "")
	{
		// Activates the row, including its children, only if it is currently inactive.
		if (!base.gameObject.active)
		{
			base.gameObject.SetActiveRecursively(true);
		}
		this.progressLabel.text = progressTxt;
		this.contentLabel.text = content;
		// Each branch activates exactly one of rewardObj, getBt and doneObj and deactivates the
		// other two, so the row never shows two states at once.
		if (type == 0)
		{
			this.contentLabel.color = new Color(0.5372549f, 0.48235294f, 0.36862746f, 1f);
			this.rewardNum.text = "x" + value.ToString();
			this.rewardObj.SetActiveRecursively(true);
			this.doneObj.SetActiveRecursively(false);
			this.getBt.SetActiveRecursively(false);
			return;
		}
		if (type == 1)
		{
			this.contentLabel.color = new Color(0.15686275f, 0.54509807f, 0.92941177f, 1f);
			// num holds the amount that can be claimed. Only type 1 writes it, so the other types
			// leave any earlier value in place.
			this.num = value;
			this.getNum.text = "x" + value.ToString();
			this.rewardObj.SetActiveRecursively(false);
			this.doneObj.SetActiveRecursively(false);
			this.getBt.SetActiveRecursively(true);
			return;
		}
		this.contentLabel.color = new Color(0.5372549f, 0.48235294f, 0.36862746f, 1f);
		this.rewardObj.SetActiveRecursively(false);
		this.doneObj.SetActiveRecursively(true);
		this.getBt.SetActiveRecursively(false);
	}
}
