// Stand-in for the OneStore billing manager (OneStoreIapManager), written from what ShopSettingMenu uses.
// It is not the real billing client: nothing is ever charged. Every request answers unpaid unless a
// test calls OneStoreIapManager.PayNextRequest() first; then the purchase reaches the shop.
using UnityEngine;

public class OneStoreIapManager : MonoBehaviour
{
	static bool payNext;

	/// <summary>Test-only: the next RequestPaymenet is paid. Nothing in the game or the example calls it.</summary>
	public static void PayNextRequest()
	{
		payNext = true;
	}

	public void RequestPaymenet(string productId)
	{
		if (!payNext)
		{
			Debug.Log("OneStore purchase of " + productId + " was not paid");
			return;
		}
		payNext = false;
		GameObject.Find("Shop").SendMessage("GetPurchaseItem");
	}
}
