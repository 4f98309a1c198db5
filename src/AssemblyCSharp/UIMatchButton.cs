/*
 * Holds UI references for one match entry; its Set method has an empty body.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMatchButton : MonoBehaviour
{
    public Button button;
    public Text title;
    public Image batOrBall;
    public Text playerCount;
    public Image CompleteBanner;

    public Sprite bat, ball;

    public void Set( SCMatchData m, bool onlineMatch = false, string onlineMatchID = "" )
    {
    }
}
