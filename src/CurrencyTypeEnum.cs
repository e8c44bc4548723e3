/// <summary>
/// The currency of a purchase; the name is what analytics reports.
/// </summary>
public enum CurrencyTypeEnum {
	PETTY_CASH,
	BUSTER_BUCKS,
	REAL_MONEY
}
