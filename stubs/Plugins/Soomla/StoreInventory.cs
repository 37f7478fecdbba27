// Stand-in for Soomla's StoreInventory: a billing stand-in that always answers unpaid; nothing is bought and nothing is saved.
using UnityEngine;

namespace Soomla.Store
{
	public static class StoreInventory
	{
		public static void BuyItem(string itemId)
		{
			Debug.Log("Soomla: purchase of " + itemId + " asked for; not paid, nothing bought");
		}
	}
}
