/// <summary>
/// Popup showing "NEW BATTER" and the full name of the Cricketer in args[0].
/// </summary>
public class SCUINewBatterPanel : SCUIPopupPanel
{
    protected override void SetValues(object[] args)
    {
        txtMessage.text = "NEW BATTER\n" + ((Cricketer)args[0]).FullName();
    }
}
