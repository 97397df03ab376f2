// Stand-in for NGUI's inventory example InvEquipment: the items worn by an object, one per slot.
using System.Collections.Generic;
using UnityEngine;

public class InvEquipment : MonoBehaviour
{
	Dictionary<InvBaseItem.Slot, InvGameItem> mItems = new Dictionary<InvBaseItem.Slot, InvGameItem>();

	// Puts item in the slot of its base item and returns what was there (null if nothing).
	// An item without a base item or with slot None is not equipped and is given back.
	public InvGameItem Equip (InvGameItem item)
	{
		if (item == null || item.baseItem == null || item.baseItem.slot == InvBaseItem.Slot.None) return item;
		InvGameItem prev = GetItem(item.baseItem.slot);
		mItems[item.baseItem.slot] = item;
		return prev;
	}

	// The item in slot, or null.
	public InvGameItem GetItem (InvBaseItem.Slot slot)
	{
		InvGameItem item;
		return mItems.TryGetValue(slot, out item) ? item : null;
	}
}
