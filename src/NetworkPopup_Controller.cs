using UnityEngine;

/// <summary>
/// The popup that asks for a network connection; while it is open the menu ignores taps.
/// </summary>
public class NetworkPopup_Controller : MonoBehaviour {
	public static bool isOpen;
}
