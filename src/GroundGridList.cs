/*
 * Holds a serialized list of GroundGrid objects with duplicate-free adding, removal, index lookup,
 * clearing and wholesale replacement from another list.
 */
using UnityEngine;
using System.Collections.Generic;


public class GroundGridList : MonoBehaviour
{
    [SerializeField]
    List<GroundGrid> grids = new List<GroundGrid>();

    public int gridCount { get { return grids.Count; } }

    public void AddGrid(GroundGrid gridObj) {
        if (!grids.Contains(gridObj)) {
            grids.Add(gridObj);
        }
    }

    public void RemoveGrid(GroundGrid gridObj) {
        if (grids.Contains(gridObj)) {
            grids.Remove(gridObj);
        }
    }

    public GroundGrid GetGrid(int inex) {
        // Indexes at or past the end return null.
        if (inex < grids.Count) {
            return grids[inex];
        } else {
            return null;
        }
    }


    public void Clear() {
        grids.Clear();
    }

    public void Replace(List<GroundGrid> gridList) {
        // Copies gridList's elements in, so the two lists stay independent afterwards; duplicates
        // in gridList are kept.
        grids.Clear();
        grids.AddRange(gridList);
    }
}
