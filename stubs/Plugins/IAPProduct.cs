/// <summary>
/// Stand-in for the billing plug-in's product: one product the store knows, by id.
/// </summary>
public class IAPProduct {
	internal string productId;
}
