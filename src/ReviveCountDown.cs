/*
 * Shows a whole-second countdown on the attached UILabel. When the countdown ends, it sends
 * FinishCountDown to the caller. Awake disables the component, so Update runs only after StartShow
 * sets an absolute end time from Time.time.
 */
using UnityEngine;
public class ReviveCountDown : MonoBehaviour
{
	private float endTick;
	private float timeSpan;
	private GameObject caller;
	private UILabel label;
	private void Awake()
	{
		this.label = base.GetComponent<UILabel>();
		if (this.label == null)
		{
			Debug.LogError("Cann't find Label!");
		}
		base.enabled = false;
	}
	public void StartShow(GameObject _caller, float _endTick)
	{
		this.caller = _caller;
		// _endTick is a duration, and it is converted to an absolute time so Update can compare it
		// with Time.time.
		this.endTick = _endTick + Time.time;
		base.enabled = true;
	}
	public void Update()
	{
		if (this.endTick > Time.time)
		{
			this.timeSpan = this.endTick - Time.time;
			// The cast truncates. With 2.7 seconds left the label shows 2, and it shows 0 for the
			// last second.
			this.label.text = ((int)this.timeSpan).ToString();
			return;
		}
		// Runs once: disabling the component stops Update, so FinishCountDown is sent a single
		// time per StartShow.
		this.label.text = "0";
		base.enabled = false;
		this.caller.SendMessage("FinishCountDown", SendMessageOptions.DontRequireReceiver);
	}
}
