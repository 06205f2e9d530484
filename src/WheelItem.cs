using UnityEngine;

/// <summary>
/// One prize slot of the lucky wheel.
/// </summary>
public class WheelItem : MonoBehaviour
{
	public void Init(int row) { throw new System.NotImplementedException("owed to issue 7, the lucky wheel"); }
	public bool GetItem() { throw new System.NotImplementedException("owed to issue 7, the lucky wheel"); }
	public void ShowItem(Reward reward) { throw new System.NotImplementedException("owed to issue 7, the lucky wheel"); }
}
