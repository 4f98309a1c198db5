/// <summary>
/// Pairs a participant ID and display name with the SCTeam that participant plays with.
/// </summary>
[System.Serializable]
public class SCMatchParticipant
{
    public string id;
    public string displayName;
    public SCTeam team;

    public SCMatchParticipant()
    {
    }

    public SCMatchParticipant(string id, string name, SCTeam t)
    {
        this.id = id;
        displayName = name;
        team = t;
    }
}
