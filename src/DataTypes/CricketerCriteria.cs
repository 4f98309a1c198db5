/*
 * Checks whether a group of cricketers meets one requirement: at least criteriaCount of them must
 * match the criterion chosen by typeEnum. For Level, Nationality, SpecificPlayer and CardType,
 * criteriaValueString holds the value to compare. Entries whose GetCricketer returns null never
 * count.
 */
using System.Collections.Generic;

public class CricketerCriteria
{
    public enum CriteriaTypeEnum
    {
        Batter,
        Bowler,
        Keeper,
        Level,
        Nationality,
        SpecificPlayer,
        CardType
    }

    public CriteriaTypeEnum typeEnum;
    public int criteriaCount;
    public string nameCopy;
    public string criteriaValueString;

    /// <summary>
    /// A criteriaCount of 0 or below passes any list, even an empty one.
    /// </summary>
    public bool IsCriteriaMet(List<CricketerModified> cricketers)
    {
        return GetMatchingCricketers(cricketers) >= criteriaCount;
    }

    public int GetMatchingCricketers(List<CricketerModified> cricketers)
    {
        int count = 0;
        foreach (CricketerModified cm in cricketers)
        {
            Cricketer c = cm.GetCricketer();
            if (c != null && IsMatching(cm, c))
            {
                count++;
            }
        }
        return count;
    }

    private bool IsMatching(CricketerModified cm, Cricketer c)
    {
        switch (typeEnum)
        {
            case CriteriaTypeEnum.Batter:
                return c.IsBatter();
            case CriteriaTypeEnum.Bowler:
                return c.IsBowler();
            case CriteriaTypeEnum.Keeper:
                return c.IsKeeper();
            case CriteriaTypeEnum.Level:
                // The text is parsed on every check and must be an integer, or int.Parse throws.
                // For example, "3" accepts upgrade levels 3 and up.
                return cm.upgradeLevel >= int.Parse(criteriaValueString);
            case CriteriaTypeEnum.Nationality:
                return c.GetInfo(SCCricketerInfo.CricketerInfoType.Nationality) == criteriaValueString;
            case CriteriaTypeEnum.SpecificPlayer:
                // The ids are compared as whole entries: "12,40" matches 12 and 40 but not 4, and
                // a space after a comma stops that id matching.
                return System.Array.IndexOf(criteriaValueString.Split(','), c.intID.ToString()) >= 0;
            case CriteriaTypeEnum.CardType:
                return c.GetCardType().id == criteriaValueString;
        }
        return false;
    }
}
