// Stand-in for NGUI's inventory example InvDatabase: a list of base items on an object.
using System.Collections.Generic;
using UnityEngine;

public class InvDatabase : MonoBehaviour
{
	// Every database that has woken.
	public static List<InvDatabase> list = new List<InvDatabase>();

	public List<InvBaseItem> items = new List<InvBaseItem>();

	void Awake ()
	{
		if (!list.Contains(this)) list.Add(this);
	}

	// The item with this id from any database in list, or null.
	public static InvBaseItem FindByID (int id)
	{
		foreach (InvDatabase db in list)
		{
			if (db == null || db.items == null) continue;
			foreach (InvBaseItem item in db.items)
			{
				if (item != null && item.id == id) return item;
			}
		}
		return null;
	}
}
