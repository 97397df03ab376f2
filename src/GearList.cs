/*
 * Keeps a serialized, inspector-hidden list of Gear objects with duplicate-free adding, removal,
 * index lookup and wholesale replacement.
 */
using UnityEngine;
using System.Collections.Generic;

public class GearList : MonoBehaviour
{
    [HideInInspector]
    public List<Gear> gears = new List<Gear>();


    [HideInInspector]
    public int gearCount { get { return gears.Count; } }

    public Gear GetGear(int inex) {
        // Indexes at or past the end return null.
        if (inex < gearCount) {
            return gears[inex];
        } else {
            return null;
        }
    }

    public void AddGear(Gear addGearObj) {
        if (!gears.Contains(addGearObj)) {
            gears.Add(addGearObj);
        }
    }

    public void RemoveGear(Gear removeGearObj) {
        if (gears.Contains(removeGearObj)) {
            gears.Remove(removeGearObj);
        }
    }

    public void Replace(List<Gear> reGears) {
        // The list is emptied and refilled with reGears' elements, so later changes to reGears do
        // not touch this list; duplicates in reGears are kept.
        gears.Clear();
        gears.AddRange(reGears);
    }

}
