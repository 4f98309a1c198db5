/// <summary>
/// Closes itself after 2.5s, showing "SIX!" when the string args[0] is "6" and "FOUR!" otherwise.
/// </summary>
public class SCUISixerPanel : SCUIPopupPanel
{
    public SCUISixerPanel()
    {
        closeAfter = 2.5f;
    }

    protected override void SetValues(object[] args)
    {
        txtMessage.text = (string)args[0] == "6" ? "SIX!" : "FOUR!";
    }
}
