// Stand-in for NGUI's inventory example InvGameItem: one item made from a base item.
public class InvGameItem
{
	// Twelve grades, lowest first; callers cast 0 to 11.
	public enum Quality
	{
		Junk,
		Poor,
		Low,
		Plain,
		Common,
		Good,
		Fine,
		Rare,
		Superb,
		Exotic,
		Mythic,
		Unique,
	}

	public Quality quality;
	public int itemLevel;
	public InvBaseItem baseItem;

	// id is not kept: src/ passes either an item id or a list index, and baseItem is what counts.
	public InvGameItem (int id, InvBaseItem baseItem)
	{
		this.baseItem = baseItem;
	}
}
