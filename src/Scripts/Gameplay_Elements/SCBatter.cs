/*
 * Tracks one batter's innings: score, balls faced, a count for each kind of scoring shot, and how
 * and by whom they were dismissed. The score is not kept as a plain int. It lives in the string
 * sleep as the keys22 prefix followed by the decimal value, so every read parses it back and every
 * write rebuilds the string.
 */
using System;
using UnityEngine;

[Serializable]
public class SCBatter
{
    public static string keys22 = "u9i23de123r197as";
    public string sleep = "";
    public int id;
    private int score;
    private bool overridestring;

    public int GetScore()
    {
        // On the first read of a batter whose sleep is empty, sleep is seeded from the score field
        // (0 unless set), so parsing finds digits after the prefix.
        if (!overridestring)
        {
            if (sleep == "" || sleep == null || sleep.Length < 1)
            {
                sleep = scorekey;
                overridestring = true;
            }
        }
        return scorevalwithoutkeyint;
    }
    public void SetScore(int value)
    {
        // Example: SetScore(12) stores keys22 followed by "12"; GetScore then drops as many
        // characters as the prefix has and parses "12".
        sleep = keys22 + value.ToString();
    }
    public void AddScore(int value)
    {
        SetScore(GetScore() + value);
    }

    private string scorekey
    {
        get
        {
            return keys22 + score;
        }
    }

    private string scorevalwithoutkey
    {
        get
        {
            // Assumes sleep starts with the full prefix. A shorter string makes Substring throw,
            // and non-digit text after the prefix makes int.Parse throw.
            return sleep.Substring(keys22.Length);
        }
    }

    private int scorevalwithoutkeyint
    {
        get
        {
            return int.Parse(scorevalwithoutkey);
        }
    }

    public int ballsFaced;
    public int sixes;
    public int fours;

    public int singles;
    public int doubles;
    public int threes;

    public HowOut outStatus;
    Cricketer myCricketerData;

    public int whoOuted;
    public int whoHelped;

    public SCBatter() { }

    public SCBatter(int _id)
    {
        id = _id;
        // The cricketer is loaded eagerly here. GetCricketer reloads it from MasterCricketerList
        // whenever the cached field is null, as on instances built with the parameterless
        // constructor.
        myCricketerData = GetCricketer();
    }


    internal Cricketer GetCricketer()
    {
        if (myCricketerData == null)
        {
            myCricketerData = MasterCricketerList.GetCricketer(id);
        }
        return myCricketerData;
    }

    /// <summary>
    /// Returns true if the batters should rotate strike.
    /// </summary>
    /// <param name="runsScored"></param>
    /// <returns></returns>
    public bool PlayBall(int runsScored)
    {
        AddScore(runsScored);
        ballsFaced++;

        if(runsScored == 4)
        {
            fours++;
        }
        else if(runsScored == 6)
        {
            sixes++;
        }
        else if (runsScored == 1)
        {
            singles++;
        }
        else if (runsScored == 2)
        {
            doubles++;
        }
        else if (runsScored == 3)
        {
            threes++;
        }

        // Only odd runs swap ends: 1 or 3 returns true, while 0, 2, 4 and 6 return false. Runs
        // outside 1 to 6 still add to the score and balls faced but raise no shot counter.
        return (runsScored % 2) != 0;
    }



    internal void Out(HowOut howOut, int whoOuted, int whoHelped = -1)
    {
        Debug.LogWarning(GetCricketer() + " is out!");
        outStatus = howOut;
        this.whoHelped = whoHelped;
        this.whoOuted = whoOuted;
    }



    public static implicit operator string(SCBatter m)
    {
        return m.ToString();
    }

    public override string ToString()
    {
        if (GetCricketer() != null)
            return GetCricketer().PrefName() + ": " + GetScore() + " (" + ballsFaced + ")";
        else
            return "... : " + GetScore() + " (" + ballsFaced + ")";
    }

    public enum HowOut
    {
        NotOut, Bowled, Caught, Stumped, RunOut
    }
}
