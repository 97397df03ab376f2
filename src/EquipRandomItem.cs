using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Equips a random item from the database when clicked.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;
	
	void OnClick()
	{
		// Does nothing without an assigned equipment target.
		if (equipment == null) return;
	
		// List of possible items
		List<InvBaseItem> items = InvDatabase.list[0].items;
		// Items come only from the first database in InvDatabase.list.
		if (items.Count == 0) return;

		// Max quality item is randomized
		int max = 12;

		// Choose a random item ID from the list of possible items
		int id = Random.Range(0, items.Count);
		InvBaseItem bi = items[id];
		
		// Create the item
		InvGameItem item = new InvGameItem(id, bi);
		
		// Set is random quality and random item level
		item.quality = (InvGameItem.Quality)Random.Range(0, max);
		item.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
		
		// Equip the item. If something was already equipped in that slot,
		// it will automatically be put into the inventory
		equipment.Equip(item);
	}
}
