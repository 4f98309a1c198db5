/// <summary>
/// Serializable pairing of a currency type with an integer amount, both set by the constructor.
/// </summary>
[System.Serializable]
public class SCCurrency
{
    public SCUserData.CurrencyType currency;
    public int amount;

    public SCCurrency(SCUserData.CurrencyType currencyType, int value)
    {
        currency = currencyType;
        amount = value;
    }
}
