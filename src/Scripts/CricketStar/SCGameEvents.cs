// Payloads of the static match events (SCGameControl.OnEvent*, SCGameBowler.OnEventBowled).
public class SCEventHit
{
}

public class SCEventOut
{
    public SCBatter.HowOut howout;
}

public class SCEventRuns
{
    public int score;
}

public class SCEventIntro
{
}

public class SCEventFirstBall
{
}

public class SCEventBowled
{
}
