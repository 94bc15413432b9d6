/*
 * Read-only record of one store product: its billing ID, the currency it grants and the amount,
 * set once by the constructor.
 */
using UnityEngine;

public class PurchaseItem
{
    private string _purchaseID;
    private string _currencyName;
    private int _moneyValue;

    public string purchaseID { get { return _purchaseID; } }
    public string currencyName { get { return _currencyName; } }
    public int moneyValue { get { return _moneyValue; } }

    public PurchaseItem(string id, string currency, int money)
    {
        _purchaseID = id;
        _currencyName = currency;
        _moneyValue = money;
    }
}
