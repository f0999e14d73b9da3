using UnityEngine;

/// <summary>
/// Stand-in for the billing plug-in's store settings: the call is printed.
/// </summary>
public static class GoogleIAB {
	public static void setAutoVerifySignatures (bool shouldVerify) {
		Engine.Print("billing: verify signatures " + (shouldVerify ? "on" : "off"));
	}
}
