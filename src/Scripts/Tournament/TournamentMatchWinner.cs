/// <summary>
/// Result of a tournament match, NotPlayed until it has a result.
/// </summary>
public enum TournamentMatchWinner
{
    NotPlayed,
    TeamA,
    TeamB,
    Tie
}
