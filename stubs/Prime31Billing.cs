// Stands in for the Prime31 Google Play billing plug-in (GoogleIAB, GoogleIABManager events, GooglePurchase,
// GoogleSkuInfo, MonoBehaviourGUI, Utils). It answers unpaid: billing is supported, the inventory holds no purchases
// and no products, a purchase fails. Only a test's own call (TestProducts, TestLetNextPurchaseSucceed) changes that.
// As on a device, the answers arrive later: a coroutine of the manager object raises each on the next frame.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class MonoBehaviourGUI : MonoBehaviour
	{
	}

	public static class Utils
	{
		public static void logObject(object obj)
		{
			IEnumerable items = obj as IEnumerable;
			if (items == null)
			{
				Debug.Log(obj);
				return;
			}
			foreach (object item in items)
			{
				Debug.Log(item);
			}
		}
	}

	public class GooglePurchase
	{
		public enum GooglePurchaseState { Purchased, Canceled, Refunded }

		public string productId;
		public GooglePurchaseState purchaseState;

		public override string ToString()
		{
			return "<GooglePurchase> productId: " + productId + ", purchaseState: " + purchaseState;
		}
	}

	public class GoogleSkuInfo
	{
		public string productId;
		public string price;

		public override string ToString()
		{
			return "<GoogleSkuInfo> productId: " + productId + ", price: " + price;
		}
	}

	public class GoogleIABManager : MonoBehaviour
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		static GoogleIABManager instance;

		// Each answer is raised one frame later by a coroutine of the manager object.
		static void Raise(Action answer)
		{
			if (instance == null)
			{
				GameObject go = new GameObject("GoogleIABManager");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<GoogleIABManager>();
			}
			instance.StartCoroutine(Deliver(answer));
		}

		static IEnumerator Deliver(Action answer)
		{
			yield return null;
			answer();
		}

		internal static void BillingSupported() { Raise(() => { if (billingSupportedEvent != null) billingSupportedEvent(); }); }
		internal static void InventorySucceeded(List<GooglePurchase> p, List<GoogleSkuInfo> s) { Raise(() => { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(p, s); }); }
		internal static void PurchaseSucceeded(GooglePurchase p) { Raise(() => { if (purchaseSucceededEvent != null) purchaseSucceededEvent(p); }); }
		internal static void PurchaseFailed(string e, int r) { Raise(() => { if (purchaseFailedEvent != null) purchaseFailedEvent(e, r); }); }
		internal static void ConsumeSucceeded(GooglePurchase p) { Raise(() => { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(p); }); }
		internal static void ConsumeFailed(string e) { Raise(() => { if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(e); }); }
	}

	public static class GoogleIAB
	{
		// Test-only: the products (with prices) the store lists to queryInventory.
		public static List<GoogleSkuInfo> TestProducts = new List<GoogleSkuInfo>();
		// Test-only: the next purchaseProduct succeeds (and the purchase is owned until consumed).
		public static bool TestLetNextPurchaseSucceed;

		static List<GooglePurchase> owned = new List<GooglePurchase>();

		public static void setAutoVerifySignatures(bool shouldVerify)
		{
		}

		public static void init(string publicKey)
		{
			GoogleIABManager.BillingSupported();
		}

		public static void queryInventory(string[] skus)
		{
			List<string> asked = new List<string>(skus);
			GoogleIABManager.InventorySucceeded(owned.FindAll(p => asked.Contains(p.productId)), TestProducts.FindAll(s => asked.Contains(s.productId)));
		}

		public static void purchaseProduct(string sku)
		{
			if (!TestLetNextPurchaseSucceed)
			{
				GoogleIABManager.PurchaseFailed("User canceled", 1);
				return;
			}
			TestLetNextPurchaseSucceed = false;
			GooglePurchase purchase = new GooglePurchase { productId = sku, purchaseState = GooglePurchase.GooglePurchaseState.Purchased };
			owned.Add(purchase);
			GoogleIABManager.PurchaseSucceeded(purchase);
		}

		public static void consumeProduct(string sku)
		{
			GooglePurchase purchase = owned.Find(p => p.productId == sku);
			if (purchase == null)
			{
				GoogleIABManager.ConsumeFailed("Item not owned: " + sku);
				return;
			}
			owned.Remove(purchase);
			GoogleIABManager.ConsumeSucceeded(purchase);
		}
	}
}
