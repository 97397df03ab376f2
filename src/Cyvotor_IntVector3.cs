/*
 * Holds a whole-number 3D coordinate that can be built from a Vector3 by rounding each component
 * up, turned back into a Vector3, or taken as a fresh (1,1,1) or (0,0,0).
 */
using UnityEngine;
using UMGameAnalyticsLibForAndroid;

#region Data Types
#region Supporting Types
[System.Serializable]
public class Cyvotor_IntVector3
{
    private int _x;
    private int _y;
    private int _z;

    public Cyvotor_IntVector3 (int xValue, int yValue, int zValue)
    {
        _x = xValue;
        _y = yValue;
        _z = zValue;
    }

    /// <summary>
    /// Each component is rounded toward positive infinity rather than truncated, so (1.2, -0.7, 3)
    /// becomes (2, 0, 3).
    /// </summary>
    public Cyvotor_IntVector3 (Vector3 fromVector3)
    {
        _x = Mathf.CeilToInt(fromVector3.x);
        _y = Mathf.CeilToInt(fromVector3.y);
        _z = Mathf.CeilToInt(fromVector3.z);
    }

    public int x
    {
        get
        {
            return _x;
        }

        set
        {
            _x = Mathf.CeilToInt(value);
        }
    }

    public int y
    {
        get
        {
            return _y;
        }
        
        set
        {
            _y = Mathf.CeilToInt(value);
        }
    }

    public int z
    {
        get
        {
            return _z;
        }
        
        set
        {
            _z = Mathf.CeilToInt(value);
        }
    }

    /// <summary>
    /// A new instance is built on each read, so changing the returned object never affects later
    /// reads of one or zero.
    /// </summary>
    public static Cyvotor_IntVector3 one
    {
        get
        {
            return new Cyvotor_IntVector3(1,1,1);
        }
    }

    public static Cyvotor_IntVector3 zero
    {
        get
        {
            return new Cyvotor_IntVector3(0,0,0);
        }
    }

    public Vector3 ToVector3
    {
        get
        {
            return new Vector3(_x,_y,_z);
        }
    }
}
#endregion
#endregion
