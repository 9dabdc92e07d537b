using UnityEngine;

/// <summary>
/// A stat kept within 0..maxValue, starting full, and shown on its bar as Value / maxValue.
/// </summary>
public class StatAbility : MonoBehaviour
{
	public float maxValue = 100;
	public StatBar statBar;
	float value;

	public float Value
	{
		get { return value; }
		set
		{
			this.value = Mathf.Clamp(value, 0, maxValue);
			if (statBar != null)
			{
				statBar.image.fillAmount = this.value / maxValue;
			}
		}
	}

	void Awake()
	{
		Value = maxValue;
	}
}
