/*
 * Holds the scene's ordered list of block types and exposes the most recently awakened instance
 * through the static inter property. Blocks are addressed by list position, so AddBlock,
 * RemoveBlock and SwitchBlock all change which block a given number returns.
 */
using UnityEngine;
using System.Collections.Generic;

public class BlockList : MonoBehaviour
{
	private static BlockList _inter;
	public Texture2D blockTexture;

	public static BlockList inter
	{
		get{return _inter;}
	}

	void Awake ()
	{
		// Set in Awake, so inter is null before any BlockList has awoken, and a later instance
		// replaces an earlier one.
		_inter = this;
	}

    /// <summary>
    /// 方块集合
    /// </summary>
    public List<Block> blocks = new List<Block>();

    /// <summary>
    /// 方块总数量
    /// </summary>
    /// <value>方块总数量.</value>
    public int blockCount { get { return blocks.Count; } }

    /// <summary>
    /// 添加一个方块到集合
    /// </summary>
    /// <param name="addBlock">添加的方块.</param>
    public void AddBlock(Block addBlock)
    {
        // Duplicates are ignored, so each block holds at most one position.
        if (!blocks.Contains(addBlock))
        {
            blocks.Add(addBlock);
        }
    }

    /// <summary>
    /// 从集合删除一个方块
    /// </summary>
    /// <param name="removeBlock">将被删除的方块.</param>
    public void RemoveBlock(Block removeBlock)
    {
        if (blocks.Contains(removeBlock))
        {
            blocks.Remove(removeBlock);
        }
    }

    /// <summary>
    /// 获取某个方块
    /// </summary>
    /// <returns>如果方块集合中有该方块返回该方块，否则返回null.</returns>
    /// <param name="inex">要获取方块的编号.</param>
    public Block GetBlock(int inex)
    {
        // Numbers at or past the end return null.
        if (inex < blockCount)
        {
            return blocks[inex];
        }
        else
        {
            return null;
        }
    }

    public void SwitchBlock(int curInex, int nextInex)
    {
        // Both positions must lie inside the list; otherwise nothing changes.
        if (curInex >= 0 && curInex < blockCount && nextInex >= 0 && nextInex < blockCount)
        {
            Block temp = blocks[curInex];
            blocks[curInex] = blocks[nextInex];
            blocks[nextInex] = temp;
        }
    }
}
