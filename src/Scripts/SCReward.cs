/// <summary>
/// Describes one reward as a type, an amount and a subtype string, and turns it into the matching
/// game object on request.
/// </summary>
[System.Serializable]
public class SCReward
{
    public enum eRewardType
    {
        Currency,
        Pack,
        Cricketer,
        Team
    }

    public eRewardType rewardType;
    public int value;

    /// <summary>
    /// Its meaning follows rewardType: a currency enum name for Currency, a pack id for Pack, a
    /// team id for Team.
    /// </summary>
    public string rewardSubtype = "";

    private SCCurrency currency;

    public SCUserData.CurrencyType CastCurrencyType()
    {
        return (SCUserData.CurrencyType)System.Enum.Parse(typeof(SCUserData.CurrencyType), rewardSubtype);
    }

    public SCReward()
    {
        rewardType = eRewardType.Currency;
        value = 0;
        rewardSubtype = SCUserData.CurrencyType.CR.ToString();
    }

    public SCReward(eRewardType type, int val, string subType)
    {
        rewardType = type;
        value = val;
        rewardSubtype = subType;
    }

    /// <summary>
    /// Returns a different type per reward, so callers cast by rewardType; Cricketer uses value as
    /// the cricketer id.
    /// </summary>
    public object GetData()
    {
        switch (rewardType)
        {
            case eRewardType.Pack:
                return SCBackend.GetPack(rewardSubtype);
            case eRewardType.Cricketer:
                return MasterCricketerList.GetCricketer(value);
            case eRewardType.Currency:
                return currency = new SCCurrency(CastCurrencyType(), value);
            case eRewardType.Team:
                SCTeamShard shard = new SCTeamShard();

                shard.count = value;
                shard.teamID = rewardSubtype;
                return shard;
            default:
                return null;
        }
    }
}
