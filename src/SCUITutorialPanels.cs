// The tutorial's stage panels (SCGameTutorial.TriggerTutorialUI); the tutorial closes them when the player acts.
public class SCUITutorialPanel_FirstBall : SCUIPopupPanel
{
}

public class SCUITutorialPanel_Run : SCUIPopupPanel
{
}

public class SCUITutorialPanel_Smash : SCUIPopupPanel
{
}
