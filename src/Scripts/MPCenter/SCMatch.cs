/*
 * Holds one match's state, its participants and a list of innings, and drives ball-by-ball play
 * against the inning selected by currentInning. Nearly every query and play method goes through
 * GetInning, so innings must hold an entry at currentInning before they are called. Setup runs the
 * constructor, then SetupValuesAndTeams, then SetupInningValues, which builds the inning and puts
 * it first. PlayBall updates the batting team, the bowling team and the inning in turn.
 * IsMatchOver with callbacks then settles matchResult, which DidPlayerWinMatch, ToString and the
 * ordering helpers read. Participants are tied to an inning only through the inning's ID lists.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

[System.Serializable]
public class SCMatch
{
    public string id;
    public string matchTitle;
    public string subtitle;
    /// <summary>
    /// MatchType and matchType are separate fields. The constructor and every method here read and
    /// set only matchType.
    /// </summary>
    public SCMatchData.eOnlineType OnlineType;
    public SCMatchData.eMatchType MatchType;
    public int reqBatters;
    public int reqBowlers;
    public int reqKeepers;
    public int target;
    public int balls;
    public bool isPlayerBatting;
    public int opponentOverall;
    public int overrideMyOverall;

    public List<SCMatchParticipant> participants;
    public List<Inning> innings;
    public int currentInning;
    public bool hasStartedPlaying;
    public SCMatchData.eMatchType matchType;

    /// <summary>
    /// Within this class it is written only by IsMatchOver(Won, Lost). The parameterless
    /// IsMatchOver, DidPlayerWinMatch and ToString read this stored value, not a freshly computed
    /// one.
    /// </summary>
    public SCMatchData.SCMatchResult matchResult;

    /// <summary>
    /// Defaults to online. SetupValuesAndTeams overwrites it, and the capitalised OnlineType field
    /// above is not read by any method here.
    /// </summary>
    public SCMatchData.eOnlineType onlineType = SCMatchData.eOnlineType.online;


    public SCMatch()
    {
        participants = new List<SCMatchParticipant>();
        innings = new List<Inning>();
    }

    /// <summary>
    /// Throws ArgumentOutOfRangeException if currentInning is not a valid index, so an inning must
    /// be added before any play or query.
    /// </summary>
    public Inning GetInning()
    {
        return innings[currentInning];
    }

    public SCBattingTeam battingTeam()
    {
        return GetInning().battingTeam;
    }

    public SCBowlingTeam bowlingTeam()
    {
        return GetInning().bowlingTeam;
    }

    /// <summary>
    /// Returns the team of the first participant, in participants order, whose id is in the
    /// inning's batting ID list, or null if none matches. This is the SCTeam roster, not the
    /// inning's SCBattingTeam state that battingTeam() returns.
    /// </summary>
    public SCTeam GetBattingTeam()
    {
        foreach (SCMatchParticipant p in participants.FindAll(r => GetInning().battingParticipantIDs.Contains(r.id)))
        {
            return p.team;
        }

        return null;
    }

    public SCTeam GetBowlingTeam()
    {
        // Same lookup as GetBattingTeam, against the inning's bowling ID list.
        foreach (SCMatchParticipant p in participants.FindAll(r => GetInning().bowlingParticipantIDs.Contains(r.id)))
        {
            return p.team;
        }

        return null;
    }

    public int runsToWin() => GetInning().runsLeft;

    public int ballsLeft() => GetInning().ballsLeft;

    /// <summary>
    /// When the user is not batting, the player must also appear among the bowling IDs. A user on
    /// neither side therefore never counts as a winner.
    /// </summary>
    public bool DidPlayerWinMatch()
    {
        if (IsUserBatting())
        {
            return matchResult == SCMatchData.SCMatchResult.BattingTeamWon;
        }
        else
        {
            return GetInning().bowlingParticipantIDs.Contains(MPCenter.PlayerID) &&
                   matchResult == SCMatchData.SCMatchResult.BowlingTeamWon;
        }
    }

    public bool IsUserBatting() => GetInning().battingParticipantIDs.Contains(MPCenter.PlayerID);


    /// <summary>
    /// The ": base()" call runs object's constructor, not the parameterless one above, which is why
    /// innings is created again here. participants keeps a reference to the caller's list.
    /// </summary>
    public SCMatch(string _id, List<SCMatchParticipant> _participantTeams, SCMatchData.eMatchType _gameType) : base()
    {
        innings = new List<Inning>();
        id = _id;
        participants = _participantTeams;
        matchType = _gameType;
    }

    internal void SetOpponentOverall(int opponentOverall)
    {
        this.opponentOverall = opponentOverall;
    }

    internal int GetCricketerXP(int id)
    {
        // Splits the match XP evenly over the player's squad with integer division, then scales it
        // by the server multiplier cast to int, so 1.5 becomes 1. Example: 300 XP over 11 players
        // gives 27, and a multiplier of 2.0 makes it 54. A squad with zero players throws
        // DivideByZeroException.
        var eachPlayerXP = SCMatchTracker.GetXPEarnedInMatch() / (GetPlayerParticipant().team.players.Length);
        eachPlayerXP *= (int) SCServerSettings.GetFloat(SCServerSettings.CRICKETER_PASSIVE_XP_MULTIPLIER);

        // Only the side the user played on is searched. A batter gets score plus two per six plus
        // one per four, e.g. 54 + 40 + 2*2 + 3 = 101. A bowler gets balls bowled plus 20 per
        // wicket. An ID not found there gets only the base share.
        if (IsUserBatting())
        {
            foreach (SCBatter b in GetInning().battingTeam.batters)
            {
                if (b.id == id)
                {
                    return eachPlayerXP + b.GetScore() + b.sixes * 2 + b.fours;
                }
            }
        }
        else
        {
            foreach (SCBowler b in GetInning().bowlingTeam.bowlers)
            {
                if (b.id == id)
                {
                    return eachPlayerXP + b.ballsBowled + b.wickets * 20;
                }
            }
        }

        return eachPlayerXP;
    }

    /// <summary>
    /// Returns indexes into data.reqStar for the star requirements met in a match the player won.
    /// Each entry is an id and a value separated by ';'. An entry with no ';' throws
    /// IndexOutOfRangeException, and a value that does not parse leaves v at 0. Unknown ids never
    /// complete.
    /// </summary>
    internal List<int> CheckCompletedStars(SCMatchData data)
    {
        var indexes = new List<int>();

        if (data.reqStar != null)
        {
            for (int i = 0; i < data.reqStar.Length; i++)
            {
                var s = data.reqStar[i];
                var star = s.Split(';')[0];
                var val = s.Split(';')[1];
                var v = 0;

                int.TryParse(val, out v);

                var completed = false;


                if (star == SCData.starRequirements.balls.id)
                {
                    completed = ballsLeft() >= v;
                }
                else if (star == SCData.starRequirements.wickets.id)
                {
                    // Met when no more than 10 - v wickets fell. With v = 7, three wickets gives 7
                    // <= 7 and passes, while four gives 7 <= 6 and fails.
                    completed = v <= (10 - battingTeam().GetWickets());
                }
                else if (star == SCData.starRequirements.sixes.id)
                {
                    completed = battingTeam().GetSixes() >= v;
                }
                else if (star == SCData.starRequirements.fours.id)
                {
                    completed = battingTeam().GetFours() >= v;
                }
                else if (star == SCData.starRequirements.boundariesInRow.id)
                {
                    completed = battingTeam().GetBoundariesInRow() >= v;
                }
                else if (star == SCData.starRequirements.team.id)
                {
                    // Uses the raw value text, not v, as a case-insensitive substring of the
                    // batting team's id.
                    completed = GetBattingTeam().id.ToLower().Contains(val.ToLower());
                }
                else if (star == SCData.starRequirements.ovr.id)
                {
                    completed = GetBattingTeam().GetOvr() >= v;
                }

                // DidPlayerWinMatch reads the stored matchResult, so this method must run after
                // IsMatchOver(Won, Lost) has stored the result.
                if (completed && DidPlayerWinMatch())
                {
                    indexes.Add(i);
                }
            }
        }

        return indexes;
    }

    public List<Cricketer> GetMyCricketersUsed()
    {
        // Returns the cricketers from the side the user played: every batter of the inning's
        // batting team, or every bowler of its bowling team.
        var cl = new List<Cricketer>();

        if (IsUserBatting())
        {
            foreach (SCBatter b in GetInning().battingTeam.batters)
            {
                cl.Add(b.GetCricketer());
            }
        }
        else
        {
            foreach (var bb in GetInning().bowlingTeam.bowlers)
            {
                cl.Add(bb.GetCricketer());
            }
        }

        return cl;
    }

    internal void SetupInningTeams()
    {
        // Pools the players of every participant on each side, so a side with several participants
        // gets one combined roster. The current inning's teams are then rebuilt from these pools.
        var battingTeamPlayers = new List<int>();
        var bowlingTeamPlayers = new List<int>();

        foreach (SCMatchParticipant participant in participants.FindAll(r =>
            GetInning().battingParticipantIDs.Contains(r.id)))
        {
            battingTeamPlayers.AddRange(participant.team.players);
        }

        foreach (SCMatchParticipant participant in participants.FindAll(r =>
            GetInning().bowlingParticipantIDs.Contains(r.id)))
        {
            bowlingTeamPlayers.AddRange(participant.team.players);
        }

        GetInning().SetupInningTeams(battingTeamPlayers.ToArray(), bowlingTeamPlayers.ToArray(), false);
    }

    public bool PlayBall(int runsScored)
    {
        // The order is batting team, then bowling team, then the inning itself. At the end of an
        // over the strike is rotated before the inning records the runs.
        bool batterSwitched = false;

        batterSwitched = battingTeam().PlayBall(runsScored);

        bool overSwitched = false;

        overSwitched = bowlingTeam().PlayBall(runsScored);

        if (overSwitched)
        {
            battingTeam().RotateStrike();
        }

        GetInning().PlayedBall(runsScored);


        // Returns true when exactly one of the batter-switch and over-switch flags is set. If both
        // are set, or neither, it returns false.
        return (batterSwitched || overSwitched) && !(batterSwitched && overSwitched);
    }

    public bool IsMatchOver()
    {
        return matchResult != SCMatchData.SCMatchResult.Unresolved;
    }

    public SCMatchData.SCMatchResult GetCurrentMatchResult()
    {
        // Computes the result without storing it. Reaching the target is checked first, so a chase
        // finished on the last ball, with runsLeft 0 and ballsLeft 0, counts as a batting win
        // rather than a loss.
        SCMatchData.SCMatchResult matchResult = SCMatchData.SCMatchResult.Unresolved;

        if (runsToWin() <= 0)
        {
            Debug.Log("win -- chase complete");
            matchResult = SCMatchData.SCMatchResult.BattingTeamWon;
        }
        else if (ballsLeft() <= 0 || battingTeam().AllOut())
        {
            Debug.Log("lose -- chase failed");
            matchResult = SCMatchData.SCMatchResult.BowlingTeamWon;
        }


        return matchResult;
    }

    public bool IsMatchOver(System.Action Won, System.Action Lost)
    {
        Debug.Log("IS MATCH OVER " + (runsToWin() <= 0) + "/ " + (ballsLeft() <= 0) + "/" + (battingTeam().AllOut()));

        // Stores the fresh result. Once the result is resolved, exactly one of Won or Lost is
        // invoked, judged from the player's side, so both delegates must be non-null whenever the
        // match can end.
        matchResult = GetCurrentMatchResult();

        if (IsMatchOver())
        {
            if (DidPlayerWinMatch())
            {
                Won.Invoke();
            }
            else
            {
                Lost.Invoke();
            }

            return true;
        }
        else
        {
            return false;
        }
    }

    public override string ToString()
    {
        // Before play starts only the "N to win in M balls" line follows the type line. During
        // play a blank line comes first and the batting team's string form is appended. Once the
        // match is over the text shows WIN or LOSS.
        return
            (matchTitle != "" ? matchTitle + "\n" : "") +
            this.matchType.ToString() +
            " | " + (IsUserBatting() ? "BATTING" : "BOWLING") + "\n" +
            (hasStartedPlaying
                ? IsMatchOver()
                    ? DidPlayerWinMatch() ? "WIN\n" : "LOSS\n"
                    : "\n" + runsToWin() + " to win in " + ballsLeft() + " balls, " + (string) battingTeam()
                : runsToWin() + " to win in " + ballsLeft() + " balls");
    }

    public static implicit operator string(SCMatch m)
    {
        return m.ToString();
    }

    /// <summary>
    /// m1 &lt; m2 is false only when m2 has at least as many balls left, m2 has not started or m1
    /// has, and m2 needs at least as many runs. In every other case it is true. Example: m1 needs
    /// 20 from 10 balls and m2 needs 15 from 12, neither started, so 15 &lt; 20 and m1 &lt; m2 is
    /// true.
    /// </summary>
    public static bool operator <(SCMatch m1, SCMatch m2)
    {
        if (m2.ballsLeft() >= m1.ballsLeft())
        {
            if (!m2.hasStartedPlaying || m1.hasStartedPlaying)
            {
                return m2.runsToWin() < m1.runsToWin();
            }
        }

        return true;
    }

    internal void AddRandomisedInningBefore(SCMatchParticipant battingParticipant, SCMatchParticipant bowlingParticipant,
        int runsToWin, int ballsLeft)
    {
        // The inning is built at the end of the list, given its target, then moved to index 0.
        // With currentInning at 0 it becomes the inning in play, ahead of any existing ones.
        AddInning(battingParticipant, bowlingParticipant);
        innings[innings.Count - 1].SetTarget(runsToWin, ballsLeft);
        innings.Insert(0, innings[innings.Count - 1]);
        innings.RemoveAt(innings.Count - 1);
    }


    void AddInning(SCMatchParticipant battingParticipant, SCMatchParticipant bowlingParticipant)
    {
        var i = new Inning();
        // Each inning gets one batting and one bowling participant ID, and its teams are built
        // from those two squads.
        i.battingParticipantIDs.Add(battingParticipant.id);
        i.bowlingParticipantIDs.Add(bowlingParticipant.id);

        i.SetupInningTeams(battingParticipant.team.players, bowlingParticipant.team.players, false);
        innings.Add(i);
    }

    internal void AddCoopInning(SCMatchParticipant sCMatchParticipant1, SCMatchParticipant sCMatchParticipant2,
        SCMatchParticipant CPU, int runsToWin, int ballsLeft)
    {
    }

    internal void SetupValuesAndTeams(string title, string subtitle, SCMatchData.eOnlineType onlineType)
    {
        matchTitle = title;
        this.subtitle = subtitle;
        this.onlineType = onlineType;
    }

    internal void SetupInningValues(SCMatchParticipant sCMatchParticipant1, SCMatchParticipant sCMatchParticipant2,
        SCMatchParticipant sCMatchParticipant3, int runsToWin, int ballsLeft)
    {
        // The third participant is passed on only for coopPartnership. Every other type uses the
        // first participant as the batting side and the second as the bowling side.
        if (matchType == SCMatchData.eMatchType.coopPartnership)
        {
            AddCoopInning(sCMatchParticipant1, sCMatchParticipant2, sCMatchParticipant3, runsToWin, ballsLeft);
        }
        else
        {
            AddRandomisedInningBefore(sCMatchParticipant1, sCMatchParticipant2, runsToWin, ballsLeft);
        }
    }

    /// <summary>
    /// Defined as the negation of &lt;, so for any pair exactly one of m1 &lt; m2 and m1 &gt; m2
    /// holds, even for equal matches.
    /// </summary>
    public static bool operator >(SCMatch m1, SCMatch m2) => !(m1 < m2);

    internal bool IsEndOfOver()
    {
        return bowlingTeam().IsEndOfOver();
    }

    internal void CaughtOut(Cricketer whoCaught)
    {
        // The striker at index 0 is out with a random figure from 10 to 99, since the int
        // Random.Range excludes its upper bound. The catcher's ID is recorded and the bowler is
        // credited with a wicket.
        battingTeam().BatterOut(0, SCBatter.HowOut.Caught, Random.Range(10, 100), whoCaught.intID);
        bowlingTeam().WicketTaken();
    }

    internal void RunOut(int which)
    {
        // Unlike CaughtOut and Bowled, this passes the chosen batter index and credits no wicket
        // to the bowling team.
        battingTeam().BatterOut(which, SCBatter.HowOut.RunOut, Random.Range(10, 100));
    }

    internal void Bowled()
    {
        battingTeam().BatterOut(0, SCBatter.HowOut.Bowled, Random.Range(10, 100));
        bowlingTeam().WicketTaken();
    }

    /// <summary>
    /// Returns the next batter only if a batter is out and the side is not all out. Otherwise it
    /// returns -1.
    /// </summary>
    public int CheckNextBatter()
    {
        if (battingTeam().EitherBatterOut())
        {
            if (!battingTeam().AllOut())
            {
                return battingTeam().NextBatter();
            }

            return -1;
        }

        return -1;
    }

    /// <summary>
    /// Sorts unfinished matches before finished ones, then started before not started, then fewer
    /// balls left first. A non-SCMatch argument gives 0, and a null argument throws because GetType
    /// is called on it.
    /// </summary>
    public int CompareTo(object obj)
    {
        if (obj.GetType() == typeof(SCMatch))
        {
            SCMatch match = (SCMatch) obj;

            if (IsMatchOver() != match.IsMatchOver())
            {
                int a = IsMatchOver() ? 1 : 0;
                int b = match.IsMatchOver() ? 1 : 0;

                return a - b;
            }

            if (hasStartedPlaying != match.hasStartedPlaying)
            {
                int a = (hasStartedPlaying ? 1 : 0);
                int b = match.hasStartedPlaying ? 1 : 0;

                return -(a - b);
            }

            return (ballsLeft() - match.ballsLeft());
        }

        return 0;
    }

    public override bool Equals(object obj)
    {
        // Equality depends only on id, which keeps it consistent with GetHashCode. A null argument
        // throws NullReferenceException.
        if (obj.GetType() == typeof(SCMatch))
        {
            return this.id == ((SCMatch) obj).id;
        }

        return base.Equals(obj);
    }

    public override int GetHashCode()
    {
        return id != null ? id.GetHashCode() : 0;
    }


    internal void StartBallPlacement()
    {
        battingTeam().StartBallPlacement();
    }

    internal string GetParticipantIDFromCricketer(int cricketerID)
    {
        // Returns the id of the first participant whose squad holds the cricketer, or null if none
        // does.
        foreach (SCMatchParticipant p in participants)
        {
            if (SCUtil.ArrayContains(p.team.players, cricketerID))
            {
                return p.id;
            }
        }

        return null;
    }

    /// <summary>
    /// Cached on the first successful lookup and never cleared, so later changes to participants or
    /// PlayerID are not seen. A failed lookup leaves it null, and the search is retried on the next
    /// call.
    /// </summary>
    SCMatchParticipant playerParticipant;

    internal SCMatchParticipant GetPlayerParticipant()
    {
        if (playerParticipant == null)
        {
            playerParticipant = participants.Find(r => r.id == MPCenter.PlayerID);
        }

        return playerParticipant;
    }

    internal string GetSerializedData()
    {
        // Json.NET writes public members by default, so the private playerParticipant cache is
        // left out.
        return JsonConvert.SerializeObject(this);
    }
}
