/// <summary>
/// Out popup that reads nine positional args: the batter, two ints, a float, HowOut, the bowler, a
/// helper that may be null (shown blank) and two more ints.
/// </summary>
public class SCUIBatterOutPanel : SCUIPopupPanel
{
    public UI_GamePanel_BatterOut details;

    protected override void SetValues(object[] args)
    {
        Cricketer bowler = (Cricketer)args[5];
        Cricketer helper = (Cricketer)args[6];
        txtMessage.text = "OUT!";
        details.Set(((Cricketer)args[0]).FullName(), (int)args[1], (int)args[2], (float)args[3], (SCBatter.HowOut)args[4],
            bowler.PrefName(), helper != null ? helper.PrefName() : "", (int)args[7], (int)args[8]);
    }
}
