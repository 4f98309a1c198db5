/// <summary>
/// Serialisable save whose user and progress data start filled and whose squad starts null;
/// HasASquad needs a squad with at least one cricketer.
/// </summary>
[System.Serializable]
public class SaveFile
{
	public int version;
	public SCUserData userData;
	public SCProgressData progressData;
	public SCSquad mySquad;

	public SaveFile()
	{
		userData = new SCUserData();
		progressData = new SCProgressData();
	}

	public bool HasASquad()
	{
		return mySquad != null && mySquad.cricketersList != null && mySquad.cricketersList.Count > 0;
	}
}
