/*
 * Keeps one level's grid matrix together with its id and its start and end grids, and answers
 * neighbour queries on that matrix. Each neighbour method reads the given grid's stored
 * coordinates, offsets them along one axis and asks GridMapMatrix.GetGrid, which returns null
 * outside the matrix, so results can contain nulls. GetCanMoveGround combines these lookups with
 * GroundGrid.isCanMoveGrid to find standable ground beneath a set of grids. The matrix and id can
 * be replaced only while Application.isEditor is true.
 */
using UnityEngine;

//游戏地形地图类。存储改游戏的地图上的物体信息，玩家可见物体，此类信息不应该包含除GameLevelMap实例的任何游戏对象
public class GameLevelMap : MonoBehaviour
{
    #region 变量
    [HideInInspector, SerializeField]
    int _id;

    [SerializeField, HideInInspector]
    GroundGrid _startGrid;          //开始地面
    [SerializeField, HideInInspector]
    GroundGrid _endGrid;	        //结尾地面

    /// <summary>
    /// Starts as a 1x1x1 matrix holding one empty cell.
    /// </summary>
    [SerializeField, HideInInspector]
    GridMapMatrix _mapMatrix = new GridMapMatrix();			//地图矩阵

    #endregion
    #region Get/Set

    /// <summary>
    /// 获取当前游戏物体地图矩阵。Set需要在Editor下
    /// </summary>
    /// <value>地图矩阵.</value>
    public GridMapMatrix mapMatrix
    {
        get
        {
            return _mapMatrix;
        }
        set
        {
            // Outside the editor the assignment is silently ignored.
            if (Application.isEditor)
            {
                _mapMatrix = value;
            }
        }
    }

    /// <summary>
    /// 获取和设置地图ID。Set需要在Editor下
    /// </summary>
    /// <value>地图ID.</value>
    public int id
    {
        get
        {
            return _id;
        }
        set
        {
            // As with mapMatrix, ignored outside the editor.
            if (Application.isEditor)
            {
                _id = value;
            }
        }
    }
    #endregion
    #region 函数

    /// <summary>
    /// 获取地图物体开始点
    /// </summary>
    /// <value>开始点.</value>
    public GroundGrid startGrid { get { return _startGrid; } }

    /// <summary>
    /// 获取地图物体结尾点.
    /// </summary>
    /// <value>结尾点.</value>
    public GroundGrid endGrid { get { return _endGrid; } }

    /// <summary>
    /// 设置地图物体开始点.
    /// </summary>
    /// <param name="sGrid">开始点.</param>
    public void SetStartGrid(GroundGrid sGrid)
    {
        // A grid cannot be both start and end: if it is currently the end, the end is cleared
        // before it becomes the start.
        if (_endGrid == sGrid)
        {
            _endGrid = null;
        }
        _startGrid = sGrid;
    }

    /// <summary>
    /// 设置地图物体结尾点.
    /// </summary>
    /// <param name="eGrid">结尾点.</param>
    public void SetEndGrid(GroundGrid eGrid)
    {
        // Mirror rule: making the current start the end clears the start.
        if (_startGrid == eGrid)
        {
            _startGrid = null;
        }
        _endGrid = eGrid;
    }

    public GroundGrid GetGridFontGrid(GroundGrid thisGrid) {
        // "Font" neighbours lie along +z; coordinates come from getCoord rather than the
        // transform, so they follow SetCoord.
        return mapMatrix.GetGrid(thisGrid.getCoord.x, thisGrid.getCoord.y, thisGrid.getCoord.z + 1);
    }

    public GroundGrid[] GetGridFontGrids(GroundGrid thisGrid, int count) {

        // Index i holds the cell i + 1 steps away: for a grid at z = 5 and count 3 the result is
        // the cells at z = 6, 7, 8. Cells past the edge are null, and a count of 0 gives an empty
        // array.
        GroundGrid[] gs = new GroundGrid[count];

        for (int i = 0; i < count; i++) {
            GroundGrid gTemp = mapMatrix.GetGrid(thisGrid.getCoord.x, thisGrid.getCoord.y, thisGrid.getCoord.z + 1 + i);
            gs[i] = gTemp;
        }

        return gs;
    }

    public GroundGrid GetGridBackGrid(GroundGrid thisGrid) {
        // Back is −z, Left −x, Right +x, Up +y and Down −y; each plural version fills its array
        // the same way as GetGridFontGrids.
        return mapMatrix.GetGrid(thisGrid.getCoord.x, thisGrid.getCoord.y, thisGrid.getCoord.z - 1);

    }

    public GroundGrid[] GetGridBackGrids(GroundGrid thisGrid, int count) {

        GroundGrid[] gs = new GroundGrid[count];

        for (int i = 0; i < count; i++) {
            GroundGrid gTemp = mapMatrix.GetGrid(thisGrid.getCoord.x, thisGrid.getCoord.y, thisGrid.getCoord.z - 1 - i);
            gs[i] = gTemp;
        }

        return gs;
    }

    public GroundGrid GetGridLeftGrid(GroundGrid thisGrid) {
        return mapMatrix.GetGrid(thisGrid.getCoord.x - 1, thisGrid.getCoord.y, thisGrid.getCoord.z);

    }

    public GroundGrid[] GetGridLeftGrids(GroundGrid thisGrid, int count) {

        GroundGrid[] gs = new GroundGrid[count];

        for (int i = 0; i < count; i++) {
            GroundGrid gTemp = mapMatrix.GetGrid(thisGrid.getCoord.x - 1 - i, thisGrid.getCoord.y, thisGrid.getCoord.z);
            gs[i] = gTemp;
        }

        return gs;
    }

    public GroundGrid GetGridRightGrid(GroundGrid thisGrid) {

        return mapMatrix.GetGrid(thisGrid.getCoord.x + 1, thisGrid.getCoord.y, thisGrid.getCoord.z);
    }

    public GroundGrid[] GetGridRightGrids(GroundGrid thisGrid, int count) {

        GroundGrid[] gs = new GroundGrid[count];

        for (int i = 0; i < count; i++) {
            GroundGrid gTemp = mapMatrix.GetGrid(thisGrid.getCoord.x + 1 + i, thisGrid.getCoord.y, thisGrid.getCoord.z);
            gs[i] = gTemp;
        }

        return gs;
    }

    public GroundGrid GetGridUpGrid(GroundGrid thisGrid) {

        return mapMatrix.GetGrid(thisGrid.getCoord.x, thisGrid.getCoord.y + 1, thisGrid.getCoord.z);
    }

    public GroundGrid[] GetGridUpGrids(GroundGrid thisGrid, int count) {

        GroundGrid[] gs = new GroundGrid[count];

        for (int i = 0; i < count; i++) {
            // GroundGrid.isCanMoveGrid uses this to check the clearance above a grid.
            GroundGrid gTemp = mapMatrix.GetGrid(thisGrid.getCoord.x, thisGrid.getCoord.y + 1 + i, thisGrid.getCoord.z);
            gs[i] = gTemp;
        }

        return gs;
    }

    public GroundGrid GetGridDownGrid(GroundGrid thisGrid) {

        return mapMatrix.GetGrid(thisGrid.getCoord.x, thisGrid.getCoord.y - 1, thisGrid.getCoord.z);
    }

    public GroundGrid[] GetGridDownGrids(GroundGrid thisGrid, int count) {
        GroundGrid[] gs = new GroundGrid[count];

        for (int i = 0; i < count; i++) {
            GroundGrid gTemp = mapMatrix.GetGrid(thisGrid.getCoord.x, thisGrid.getCoord.y - 1 - i, thisGrid.getCoord.z);
            gs[i] = gTemp;
        }

        return gs;
    }

    /// <summary>
    /// For each input's x/z column, walking down from the first grid's y to 0, the result holds the
    /// highest grid whose isCanMoveGrid() is true, or null where the column has none. Entries of
    /// thisGrids must be non-null.
    /// </summary>
    public GroundGrid[] GetCanMoveGround(GroundGrid[] thisGrids) {

        if (thisGrids.Length == 0) {
            return new GroundGrid[0];
        }

        GroundGrid[] gs = new GroundGrid[thisGrids.Length];

        // Every column is scanned from the first input's height, not its own. Scanning downward
        // and filling each slot only once keeps the highest match: for a column with movable grids
        // at y = 4 and y = 1, scanned from y = 6, slot j gets the grid at y = 4.
        for (int i = thisGrids [0].y; i >= 0; i --) {
            

            for (int j = 0; j < thisGrids.Length; j++) {
                GroundGrid g = mapMatrix.GetGrid (thisGrids [j].x, i, thisGrids [j].z);
                if (gs [j] == null && g != null && g.isCanMoveGrid ()) { gs [j] = g; }
            }
        }

        return gs;
    }

    #endregion
}
