/// <summary>
/// Fielder cutscene that adds nothing to SCGameCutscene's timed callback.
/// </summary>
public class SCGameFielderCutscene : SCGameCutscene
{
}
