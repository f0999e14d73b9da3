using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stand-in for the billing plug-in's combined store: init starts billing (supported), product
/// data loads for the ids asked, and every purchase answers unpaid. Only a test's own call sets
/// PaysForTests, which makes purchases of loaded products succeed. Each call is printed.
/// </summary>
public static class IAP {
	/// <summary>Set only by tests: purchases of loaded products are paid. Nothing else sets it.</summary>
	public static bool PaysForTests;

	static List<IAPProduct> products = new List<IAPProduct>();

	public static void init (string androidPublicKey) {
		Engine.Print("billing: init");
		GoogleIABManager.BillingSupported();
	}

	public static void requestProductData (string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler) {
		products = new List<IAPProduct>();
		foreach (string sku in androidSkus) {
			products.Add(new IAPProduct { productId = sku });
		}
		Engine.Print("billing: products " + string.Join(",", androidSkus));
		completionHandler(products);
	}

	public static void purchaseConsumableProduct (string productId, Action<bool, string> completionHandler) {
		bool known = products.Exists(p => p.productId == productId);
		string error = !known ? "unknown product" : PaysForTests ? null : "not paid";
		Engine.Print("billing: purchase " + productId + (error == null ? " paid" : " failed: " + error));
		completionHandler(error == null, error == null ? productId : error);
	}
}
