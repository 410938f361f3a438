/// <summary>
/// PlayerPrefs keys.
/// </summary>
public class GameEnums {
	/// <summary>
	/// Read with GetInt, which gives 0 for a missing key, so a new save starts with no coins.
	/// </summary>
	public const string Coins = "Coins";
	public const string TotalUnlockedChars = "TotalUnlockedChars";
	/// <summary>
	/// The store test sets a pack key to 1 and expects that pack's button to be off.
	/// </summary>
	public const string boosterPackPurchased = "boosterPackPurchased";
	public const string proPackPurchased = "proPackPurchased";
	public const string superPackPurchased = "superPackPurchased";
	public const string megaPackPurchased = "megaPackPurchased";
	public const string ultraPackPurchased = "ultraPackPurchased";
	public const string superSurplusPackPurchased = "superSurplusPackPurchased";
	public const string superSmashPackPurchased = "superSmashPackPurchased";
}
