using System;

/// <summary>
/// Stand-in for the billing plug-in's event hub: billing is supported, raised when IAP.init
/// starts the store.
/// </summary>
public static class GoogleIABManager {
	public static event Action billingSupportedEvent;

	internal static void BillingSupported () {
		if (billingSupportedEvent != null) {
			billingSupportedEvent();
		}
	}
}
