/// <summary>
/// Stand-in for the analytics plug-in's event hit: category, action, label and value, set
/// fluently; printed as "category/action/label/value".
/// </summary>
public class EventHitBuilder {
	string category = "";
	string action = "";
	string label = "";
	long value;

	public EventHitBuilder SetEventCategory (string category) {
		this.category = category;
		return this;
	}

	public EventHitBuilder SetEventAction (string action) {
		this.action = action;
		return this;
	}

	public EventHitBuilder SetEventLabel (string label) {
		this.label = label;
		return this;
	}

	public EventHitBuilder SetEventValue (long value) {
		this.value = value;
		return this;
	}

	public override string ToString () {
		return category + "/" + action + "/" + label + "/" + value;
	}
}
