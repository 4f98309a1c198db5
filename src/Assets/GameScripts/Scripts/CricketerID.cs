using UnityEngine;

[System.Serializable]
public class CricketerID
{
	/// <summary>
    /// Default CricketerID value, to express NO cricketer
    /// </summary>
    public const int NONE = -1;

    /// <summary>
    /// The CricketerID number associated with this Class
    /// </summary>
	public int id;

    /// <summary>
    /// Constructor (empty)
    /// </summary>
    public CricketerID()
    { }

    /// <summary>
    /// Constructor that takes an existing ID value
    /// </summary>
    public CricketerID(int ID)
    {
        id = ID;
    }

    /// <summary>
    /// An implicit conversion from int variable to CricketerID object
    /// </summary>
	public static implicit operator CricketerID(int m)
	{
		return new CricketerID(m);
	}

    /// <summary>
    /// An implicit conversion from CricketerID object to an int variable
    /// </summary>
	public static implicit operator int(CricketerID m)
	{
		// Throws on a null CricketerID.
		return m.id;
	}

    /// <summary>
    /// An implicit conversion from CricketerID object to a string variable
    /// </summary>
    public static implicit operator string(CricketerID m)
    {
        // Formats as "C#" plus the number. For example, id 12 gives "C#12".
        return "C#" + m.id;
    }

    /// <summary>
    /// Gets an instance of the Cricketer class associated with this Cricketer ID
    /// </summary>
    public Cricketer GetCricketer()
    {
        return MasterCricketerList.GetCricketer(id);
    }

	public override bool Equals(object other)
	{
		if (other == null)
		{
			return false;
		}
		// Type matches are exact, so a subclass instance falls back to reference equality. A boxed
		// int compares by value, but int.Equals(CricketerID) stays false.
		if (other.GetType() == typeof(CricketerID))
		{
			return ((CricketerID)other).id == this.id;
		}
        else if (other.GetType() == typeof(int))
        {
            return ((int)other) == this.id;
        }

		return base.Equals(other);
	}

	public override int GetHashCode()
	{
		// Equal ids hash alike, which keeps Equals and dictionary lookups consistent.
		return id.GetHashCode ();
	}
}
