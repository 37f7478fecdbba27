using Soomla.Store;
using UnityEngine;

public class ShopManager : MonoBehaviour
{
	public static ShopManager instance;

	// the store's item of each shop button: 1 key, 2 five lives, 3 fly, 4 next stage, 5 ten lives, 6 snowball, 7 all stages, 8 twenty lives, 9 fireball
	private string[] itemId = new string[] {
		"key",
		"5_lifes",
		"fly",
		"unlock_next_stage",
		"10_lifes",
		"snow_ball",
		"unlock_all_stages",
		"20_lifes",
		"fire_ball"
	};

	void Awake()
	{
		instance = this;
	}

	// asks the store to buy the shop item n
	public void BuyButtonClick(int n)
	{
		StoreInventory.BuyItem(itemId[n - 1]);
	}
}
