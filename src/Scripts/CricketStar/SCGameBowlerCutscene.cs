/// <summary>
/// Bowler cutscene that adds nothing to SCGameCutscene's timed callback.
/// </summary>
public class SCGameBowlerCutscene : SCGameCutscene
{
}
