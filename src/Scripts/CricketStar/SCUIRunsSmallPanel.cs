/// <summary>
/// Closes itself after 1.5s; a string args[0] of "1" reads "1 RUN", any other reads "N RUNS".
/// </summary>
public class SCUIRunsSmallPanel : SCUIPopupPanel
{
    public SCUIRunsSmallPanel()
    {
        closeAfter = 1.5f;
    }

    protected override void SetValues(object[] args)
    {
        txtMessage.text = args[0] + ((string)args[0] == "1" ? " RUN" : " RUNS");
    }
}
