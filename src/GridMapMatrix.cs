/*
 * Stores a 3D grid of GroundGrid references as one flat list with z varying fastest, holding
 * xCount*yCount*zCount entries. GetGrid and SetGrid bounds-check coordinates and translate them
 * through GetNumberInList. AddX, AddY and AddZ each grow one dimension by one, rebuilding the list
 * so old cells keep their coordinates and the new layer is empty. The class is serializable, so
 * the counts and list persist with the component holding the matrix.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GridMapMatrix
{
    [SerializeField]
    int _xCount;
    [SerializeField]
    int _yCount;
    [SerializeField]
    int _zCount;
    [SerializeField]
    List<GroundGrid> grids = new List<GroundGrid>();


    /// <summary>
    /// A matrix has at least one cell; this constructor and the invalid-size fallback below both
    /// produce 1x1x1 holding null.
    /// </summary>
    public GridMapMatrix()
    {
        grids = new List<GroundGrid>();
        grids.Add(null);
        this._xCount = 1;
        this._yCount = 1;
        this._zCount = 1;
    }

    public GridMapMatrix(int xC, int yC, int zC)
    {
        if (xC > 0 && yC > 0 && zC > 0)
        {
            grids = new List<GroundGrid>();
            int count = xC * yC * zC;
            for (int i = 0; i < count; i++)
            {
                grids.Add(null);
            }
            this._xCount = xC;
            this._yCount = yC;
            this._zCount = zC;
        }
        else
        {
            grids = new List<GroundGrid>();
            grids.Add(null);
            this._xCount = 1;
            this._yCount = 1;
            this._zCount = 1;
        }
    }

    public int tatolCount { get { return grids.Count; } }

    public int xCount { get { return _xCount; } }

    public int yCount { get { return _yCount; } }

    public int zCount { get { return _zCount; } }

    /// <summary>
    /// For a 2x3x4 matrix, (1, 2, 3) maps to 1*12 + 2*4 + 3 = 23, the last of 24 slots.
    /// </summary>
    int GetNumberInList(int x, int y, int z)
    {
        //在grids中的编号
        int number = x * yCount * zCount + y * zCount + z;
        return number;
    }

    /// <summary>
    /// 获取矩阵中某个位置的Grid
    /// </summary>
    /// <returns>返回位置Grid.</returns>
    /// <param name="x">The x coordinate.</param>
    /// <param name="y">The y coordinate.</param>
	/// <param name="z">The z coordinate.</param>
    public GroundGrid GetGrid(int x, int y, int z)
    {
        // Out-of-range coordinates, including negatives, return null, just like an empty cell.
        if (x < xCount && y < yCount && z < zCount && x >= 0 && y >= 0 && z >= 0)
        {
            return grids[GetNumberInList(x, y, z)];
        }
        return null;
    }

    /// <summary>
    /// 设置某个坐标上的Grid
    /// </summary>
    /// <returns><c>true</c>, if grid was set, <c>false</c> otherwise.</returns>
    /// <param name="x">The x coordinate.</param>
    /// <param name="y">The y coordinate.</param>
	/// <param name="z">The z coordinate.</param>
    /// <param name="addGrid">Add grid.</param>
    public bool SetGrid(int x, int y, int z, GroundGrid addGrid)
    {
        // A grid already present at any position is refused, so each GroundGrid sits in at most
        // one cell. Because the check uses ==, passing null is refused whenever some cell is still
        // empty.
        if (HaveGrid(addGrid))
        {
            return false;
        }
        else
        {
            if (x < xCount && y < yCount && z < zCount && x >= 0 && y >= 0 && z >= 0)
            {
                grids[GetNumberInList(x, y, z)] = addGrid;
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    public bool HaveGrid(GroundGrid thisGrid) {


        foreach (GroundGrid g in grids) {
            if (g == thisGrid) {

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Appending an x layer keeps the y and z strides, so every old cell keeps its index and the
    /// new layer fills the end of the list with nulls.
    /// </summary>
    public void AddX()
    {
        List<GroundGrid> tempGrids = new List<GroundGrid>();

        int count = (xCount + 1) * yCount * zCount;
        for (int i = 0; i < count; i++)
        {
            tempGrids.Add(null);
        }

        for (int i = 0; i < xCount; i++)
        {
            for (int j = 0; j < yCount; j++)
            {
                for (int k = 0; k < zCount; k++)
                {
                    GroundGrid gg = GetGrid(i, j, k);
                    int number = i * yCount * zCount + j * zCount + k;
                    tempGrids[number] = gg;
                }
            }
        }
        // The count grows only after the copy, because GetGrid above must read with the old
        // dimensions; AddY and AddZ follow the same order.
        _xCount++;
        this.grids = tempGrids;
    }

    public void AddY()
    {
        List<GroundGrid> tempGrids = new List<GroundGrid>();
        int count = xCount * (yCount + 1) * zCount;
        for (int i = 0; i < count; i++)
        {
            tempGrids.Add(null);
        }

        for (int i = 0; i < xCount; i++)
        {
            for (int j = 0; j < yCount; j++)
            {
                for (int k = 0; k < zCount; k++)
                {
                    GroundGrid gg = GetGrid(i, j, k);
                    // Adding a y row widens the x stride, so old indices shift: in a 2x2x2 matrix
                    // cell (1, 1, 1) moves from 7 to 1*3*2 + 1*2 + 1 = 9.
                    int number = i * (yCount + 1) * zCount + j * zCount + k;
                    tempGrids[number] = gg;
                }
            }
        }
        _yCount++;
        this.grids = tempGrids;
    }

    public void AddZ()
    {
        List<GroundGrid> tempGrids = new List<GroundGrid>();
        int count = xCount * yCount * (zCount + 1);
        for (int i = 0; i < count; i++)
        {
            tempGrids.Add(null);
        }

        for (int i = 0; i < xCount; i++)
        {
            for (int j = 0; j < yCount; j++)
            {
                for (int k = 0; k < zCount; k++)
                {
                    GroundGrid gg = GetGrid(i, j, k);
                    // One more z cell per row widens both strides: in a 2x2x2 matrix cell (1, 1,
                    // 1) moves from 7 to 1*2*3 + 1*3 + 1 = 10.
                    int number = i * yCount * (zCount + 1) + j * (zCount + 1) + k;
                    tempGrids[number] = gg;
                }
            }
        }
        _zCount++;
        this.grids = tempGrids;
    }
}
