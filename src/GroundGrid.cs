/*
 * Represents one cell object of a level map, storing its integer coordinates, the asset it was
 * made from, an attached Gear, and flags for being empty or holding the player. It finds its
 * GameLevelMap at the root of its hierarchy and uses the map's upward neighbour query to decide
 * whether something can stand on it. Replace swaps the cell for a fresh copy of another grid asset
 * in the scene, in the matrix and, if needed, in the start slot.
 */
using UnityEngine;

//地点格物体类
public class GroundGrid : MonoBehaviour
{
    [SerializeField, HideInInspector]
    int _x;
    [SerializeField, HideInInspector]
    int _y;
    [SerializeField, HideInInspector]
    int _z;

    [SerializeField, HideInInspector]
    GroundGrid _assetsGrid;

    [HideInInspector, SerializeField]
    GameLevelMap _myMap;

    [SerializeField, HideInInspector]
    Gear _gear;

    /// <summary>
    /// Not serialized, so it is false again whenever the object is loaded.
    /// </summary>
    bool _isPlayerGrid;

    /// <summary>
    /// Cells marked isNull count as empty space: they cannot be stood on, they never block the
    /// cells below, and they are hidden when play starts.
    /// </summary>
    public bool isNull = true;
    public int x
    {
        get
        {
            return _x;
        }
    }
    public int y
    {
        get
        {
            return _y;
        }
    }
    public int z
    {
        get
        {
            return _z;
        }
    }

    public GroundGrid assetsGrid
    {
        get
        {
            return _assetsGrid;
        }
        set
        {
            if (Application.isEditor)
            {
                _assetsGrid = value;
            }
        }
    }
    public GameLevelMap map
    {
        get
        {
            // Looked up once from the top of the transform hierarchy and then cached; a grid whose
            // root has no GameLevelMap gets null.
            if (_myMap == null)
            {
                _myMap = this.transform.root.GetComponent<GameLevelMap>();
            }
            return _myMap;
        }
    }
    public Gear gear
    {
        get
        {
            return _gear;
        }
        set
        {
            if (Application.isEditor)
            {
                _gear = value;
            }
        }
    }

    public bool isPlayerGrid { get { return _isPlayerGrid; } }

    public bool isCanMoveGrid() {
        return isCanMoveGrid(1);
    }

    public bool isCanMoveGrid(int needHight) {

        if (!isNull) {
            // For needHight 2 and a grid at y = 3 this checks y = 4 and 5; cells outside the
            // matrix or marked isNull leave room, and any other grid blocks.
            GroundGrid[] grids = map.GetGridUpGrids (this, needHight);

            for (int i = 0; i < grids.Length; i ++) {

						if (grids [i] != null && !grids [i].isNull)
						{
								return false;
						}
            }
            return true;
            
        }

        return false;
    }

    public void SetPlayerGrid() {
        _isPlayerGrid = true;
    }

    public void ClearPlayerGrid() {
        _isPlayerGrid = false;
    }

    public void SetCoord(Cyvotor_IntVector3 coord)
    {
        _x = coord.x;
        _y = coord.y;
        _z = coord.z;
    }

    public void SetCoord(int x, int y, int z)
    {
        this._x = x;
        this._y = y;
        this._z = z;
    }

    /// <summary>
    /// Builds a new value from the stored fields on each call.
    /// </summary>
    public Cyvotor_IntVector3 getCoord { get { return new Cyvotor_IntVector3(_x, _y, _z); } }

    #region 函数

    public GroundGrid Replace(GroundGrid replaceGrid)
    {
        if (replaceGrid == null)
        {
            return null;
        }
        else
        {

            //替换场景上的物体
            GameObject groundGridObj = Instantiate(replaceGrid.gameObject, transform.position, transform.rotation) as GameObject;
            // The copy keeps the asset's name and takes this cell's parent, position, rotation and
            // coordinates.
            groundGridObj.name = replaceGrid.name;
            groundGridObj.transform.parent = transform.parent;
            GroundGrid gg = groundGridObj.GetComponent<GroundGrid>();
            // Through the setter, the asset is recorded only while Application.isEditor is true.
            gg.assetsGrid = replaceGrid;
            gg.SetCoord(this.getCoord);

            //矩阵图替换成新物体
            map.mapMatrix.SetGrid(_x, _y, _z, gg);

            //如果是起始点则设置新物体为起始点
            if (map.startGrid == this)
            {
                // Handed over before this object is destroyed, while the comparison with this
                // still holds.
                map.SetStartGrid(gg);
            }

            //删除原来的物体
            if (Application.isEditor)
            {
                // DestroyImmediate is used in the editor because Destroy is not allowed in edit
                // mode.
                DestroyImmediate(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }

            return gg;
        }
    }
    #endregion

    #region ??

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        if (Application.isPlaying && this.isNull)
        {
            gameObject.SetActive(false);
        }
    }
    #endregion
}
