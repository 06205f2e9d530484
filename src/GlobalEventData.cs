/// <summary>
/// Payloads that EventManager's listeners read for the event just sent.
/// </summary>
public class GlobalEventData
{
	public Goal_Data goalData = new Goal_Data();
	public CarDie_Data dieData = new CarDie_Data();
	public bool IsBoostBtPressed;
}
