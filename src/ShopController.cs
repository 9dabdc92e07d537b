using UnityEngine;
using UnityEngine.UI;

public class ShopController : MonoBehaviour
{
	[System.Serializable]
	public class Item
	{
		public int price;
		public Button button;
	}

	public Item[] items;

	/// <summary>
	/// Each item's button buys it through GameManager.Buy. A bought item is kept in PlayerPrefs under its
	/// button's name, and its button is no longer interactable.
	/// </summary>
	public void Initialize()
	{
		foreach (Item item in items)
		{
			string key = "bought" + item.button.name;
			item.button.interactable = PlayerPrefs.GetInt(key) == 0;
			item.button.onClick.AddListener(() =>
			{
				if (LANRIDOR.GameManager.Instance.Buy(item.price))
				{
					PlayerPrefs.SetInt(key, 1);
					item.button.interactable = false;
				}
			});
		}
	}
}
