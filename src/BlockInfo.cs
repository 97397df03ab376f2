/*
 * Describes one block type for the voxel mesh: its textures, name, numeric index, transparency and
 * one BlockFaceData per cube face. GetUVS turns a face's pixel corners into texture-space UVs,
 * creating that face's data on first use through GetFaceData.
 */
using UnityEngine;

[System.Serializable]
public class Block
{
	public Texture2D iconTexture;

	public static Block air = null;

	/// <summary>
	/// Each face has a fixed slot (Front 0, Back 1, Left 2, Right 3, Up 4, Down 5), and an empty
	/// slot is filled with default data, so every listed face returns non-null data; any other enum
	/// value returns null.
	/// </summary>
	public BlockFaceData GetFaceData(BlockFaceType faceType){
		switch (faceType) {
		case BlockFaceType.Front:
			if (faceDatas [0] == null) {
				faceDatas [0] = new BlockFaceData ();
			}
			return faceDatas [0];
		case BlockFaceType.Back:
			if (faceDatas [1] == null) {
				faceDatas [1] = new BlockFaceData ();
			}
			return faceDatas [1];
		case BlockFaceType.Left:
			if (faceDatas [2] == null) {
				faceDatas [2] = new BlockFaceData ();
			}
			return faceDatas [2];
		case BlockFaceType.Right:
			if (faceDatas [3] == null) {
				faceDatas [3] = new BlockFaceData ();
			}
			return faceDatas [3];
		case BlockFaceType.Up:
			if (faceDatas [4] == null) {
				faceDatas [4] = new BlockFaceData ();
			}
			return faceDatas [4];
		case BlockFaceType.Down:
			if (faceDatas [5] == null) {
				faceDatas [5] = new BlockFaceData ();
			}
			return faceDatas [5];
		default:
			return null;
		}
	}


	public Texture2D mainTexture;
	public string name;
	public byte index;
	public bool isTransparent;
	/// <summary>
	/// Slots follow the GetFaceData order and may stay null until first requested.
	/// </summary>
	public BlockFaceData[] faceDatas = new BlockFaceData[6];

	/// <summary>
	/// 获取UV坐标
	/// </summary>
	/// <returns>The UV.</returns>
	/// <param name="faceType">Face type.</param>
	/// <param name="uvsNumber">Uvs number.注：0为左上角，然后顺时针下去3为左下角</param>
	public Vector2 GetUVS(BlockFaceType faceType, int uvsNumber){

		BlockFaceData faceData = GetFaceData (faceType);
		if (faceData != null && uvsNumber < 4) {
			Vector2 point = faceData.uvsPointPos [uvsNumber];
			// Pixel corners count y from the top but UVs count from the bottom, so y is flipped
			// before dividing. For a 128x128 mainTexture, corner (16, 0) becomes (16, 128), then
			// UV (0.125, 1).
			Vector2 point2 = new Vector2 (point.x, mainTexture.height - point.y);
			Vector2 uvPostion = new Vector2 (point2.x * 1f / mainTexture.width, point2.y * 1f / mainTexture.height);
			return uvPostion;
		}

		return Vector2.zero;

	}
}



[System.Serializable]
public class BlockFaceData
{
	/// <summary>
	/// Pixel corners in the order the accessors below name them; the default covers a 16x16 tile at
	/// the image's top-left.
	/// </summary>
	public Vector2[] uvsPointPos = new Vector2[4]{
		new Vector2(0, 0),
		new Vector2(16, 0),
		new Vector2(16, 16),
		new Vector2(0, 16)
	};

	public Vector2 topLeft
	{
		get{ 

			return uvsPointPos [0];
		}

		set{ 
			uvsPointPos [0] = value;
		}
	}

	public Vector2 topRight
	{
		get{ 

			return uvsPointPos [1];
		}

		set{ 
			uvsPointPos [1] = value;
		}
	}

	public Vector2 bottomRight
	{
		get{ 

			return uvsPointPos [2];
		}

		set{ 
			uvsPointPos [2] = value;
		}
	}

	public Vector2 bottomLeft
	{
		get{ 

			return uvsPointPos [3];
		}

		set{ 
			uvsPointPos [3] = value;
		}
	}

}
