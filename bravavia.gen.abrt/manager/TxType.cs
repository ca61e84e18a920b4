/*
 * Transaction styles reported by SupportedTransactionType and accepted by data source Connect.
 */
namespace bravavia.gen.abrt.manager
{
	public enum TxType
	{
		LocalRM,
		GlobalAuto,
		GlobalExplicit
	}
}
