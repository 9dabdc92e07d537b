/*
 * Writes numbers into the UI's texts: the money and the four run totals. Instance caches the first
 * active UIController and looks again once it is destroyed. Each text field must be set before its
 * method runs, or the write throws.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{
	static UIController instance;
	public static UIController Instance => instance != null ? instance : (instance = FindObjectOfType<UIController>());

	public LayoutGroup statsLayout;
	public MapController mapController;
	public Text moneyText;
	public Text metersText, killedText, spawnedText, totalText;

	public void SetMoney(int money)
	{
		moneyText.text = money.ToString();
	}

	public void ShowTotalRecords(int meters, int killed, int spawned, int total)
	{
		metersText.text = meters.ToString();
		killedText.text = killed.ToString();
		spawnedText.text = spawned.ToString();
		totalText.text = total.ToString();
	}
}
