/// <summary>
/// Purchase status
/// </summary>
public enum PurchaseStatus
{
    PurchaseSuccessful = 0,
    PurchaseCancelled  = 1,
    PurchaseFailed     = 2
}
