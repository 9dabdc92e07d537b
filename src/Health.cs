/// <summary>
/// Refills the stat to maxValue, and its bar too if it has one.
/// </summary>
public class Health : StatAbility
{
	public void Resurrect()
	{
		Value = maxValue;
	}
}
