// Stands in for the Unity engine's HideInInspector attribute: a public field or property kept out
// of the inspector (there is none here; the field is still copied by Instantiate).
namespace UnityEngine {
	[System.AttributeUsage(System.AttributeTargets.Field | System.AttributeTargets.Property)]
	public sealed class HideInInspector : System.Attribute {
	}
}
