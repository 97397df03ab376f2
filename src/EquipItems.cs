using UnityEngine;

/// <summary>
/// Equips the listed items on this object when it starts.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	/// <summary>
	/// Item IDs we want to equip on start
	/// </summary>

	public int[] itemIDs;

	/// <summary>
	/// Equips each listed ID once, then removes this component so it runs a single time.
	/// </summary>
	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment eq = GetComponent<InvEquipment>();
			// Adds InvEquipment if the object has none, so the equip calls below always have a
			// target.
			if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

			// Max quality item is randomized
			int max = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem bi = InvDatabase.FindByID(id);

				if (bi != null)
				{	
					// Create an equippable item
					InvGameItem item = new InvGameItem(id, bi);

					// Set is random quality and random item level
					item.quality = (InvGameItem.Quality)Random.Range(0, max);
					item.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);

					// Equip the item. If something was already equipped in that slot,
					// it will automatically be put into the inventory
					eq.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}
		// Runs even when itemIDs is empty.
		Destroy(this);
	}
}
