// Stand-in for NGUI's inventory example InvBaseItem: the kind of an item, as kept in a database.
[System.Serializable]
public class InvBaseItem
{
	public enum Slot
	{
		None,
		Weapon,
		Shield,
		Body,
	}

	public int id;
	public string name;
	public Slot slot;
	public int minItemLevel;
	public int maxItemLevel;
}
