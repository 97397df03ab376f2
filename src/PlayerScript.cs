using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UMGameAnalyticsLibForAndroid;

public class PlayerScript : MonoBehaviour
{
    private static PlayerScript _inter;
    private Vector3 startPosition;
    public float buildDistance;
    public bool canBuild = true;
    public float speed = 6f;
    public float jumpSpeed = 8f;
    public float gravity = 20f;
    public Block currentBlock;

    public GameObject chunkFab;
    public static PlayerScript player;

    private Vector3 moveDirection = Vector3.zero;
    /// <summary>
    /// Shared by the raycasts in Update and GetBuilePosition; each cast overwrites it.
    /// </summary>
    private RaycastHit hit;
    /// <summary>
    /// Fill-mode box corners: corner1 is set on button press and corner2 on release, both as world
    /// points.
    /// </summary>
    private Vector3 corner1;
    private Vector3 corner2;
    private bool fillMode;

    public static PlayerScript inter
    {
        get { return _inter; }
    }

    void Awake()
    {
        _inter = this;
        startPosition = transform.position;
    }

    void Start()
    {
        player = this;
        currentBlock = BlockList.inter.GetBlock(0);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Alpha1)) { currentBlock = BlockList.inter.GetBlock(0); }
        if (Input.GetKeyDown(KeyCode.Alpha2)) { currentBlock = BlockList.inter.GetBlock(1); }
        if (Input.GetKeyDown(KeyCode.Alpha3)) { currentBlock = BlockList.inter.GetBlock(2); }
        if (Input.GetKeyDown(KeyCode.Alpha4)) { currentBlock = BlockList.inter.GetBlock(3); }
        if (Input.GetKeyDown(KeyCode.Alpha5)) { currentBlock = BlockList.inter.GetBlock(4); }
        // Random.Range with int arguments excludes the upper bound, so the index runs from 0 to
        // blockCount minus 1.
        if (Input.GetKeyDown(KeyCode.Tab)) { currentBlock = BlockList.inter.GetBlock(Random.Range(0, BlockList.inter.blockCount)); }
        if (Input.GetKeyDown(KeyCode.M)) { fillMode = !fillMode; }

        if (Input.GetKeyDown(KeyCode.I))
        {
            if (PlayerGUI.currentGuiState == PlayerGUI.GuiState.Save)
            {
                PlayerGUI.currentGuiState = PlayerGUI.GuiState.None;
            }
            else
            {
                PlayerGUI.currentGuiState = PlayerGUI.GuiState.Save;
            }
        }

        if (Input.GetKeyDown(KeyCode.O))
        {
            if (PlayerGUI.currentGuiState == PlayerGUI.GuiState.Load)
            {
                PlayerGUI.currentGuiState = PlayerGUI.GuiState.None;
            }
            else
            {
                PlayerGUI.currentGuiState = PlayerGUI.GuiState.Load;
            }
        }

        if (canBuild)
        {
            // mouse building; in fillMode (M) a press and a release fill or clear the box between them
            Ray ray = new Ray(Camera.main.transform.position + Camera.main.transform.forward * 1.5f, Camera.main.transform.forward);
            // Clicks count only while this ray hits within buildDistance, so releasing a fill-mode
            // button while looking at nothing stores no second corner and fills nothing.
            if (Physics.Raycast(ray, out hit, buildDistance))
            {
                if (Input.GetMouseButtonDown(0) && !fillMode)
                {
                    World.SetBlock(GetBuilePosition(BuildType.Remove), Block.air);
                }
                if (Input.GetMouseButtonDown(0) && fillMode)
                {
                    corner1 = GetBuilePosition(BuildType.Remove);
                }
                if (Input.GetMouseButtonDown(1) && !fillMode)
                {
                    StartCoroutine(World.SetBlockWithNewChunk(GetBuilePosition(BuildType.Add), currentBlock));
                }
                if (Input.GetMouseButtonDown(1) && fillMode)
                {
                    corner1 = GetBuilePosition(BuildType.Add);
                }
                if (Input.GetMouseButtonUp(1) && fillMode)
                {
                    corner2 = GetBuilePosition(BuildType.Add);
                    StartCoroutine(dragBuild(corner1, corner2, currentBlock));
                }
                if (Input.GetMouseButtonUp(0) && fillMode)
                {
                    corner2 = GetBuilePosition(BuildType.Remove);
                    StartCoroutine(dragBuild(corner1, corner2, Block.air));
                }
                // take the block looked at as the current one
                if (Input.GetMouseButtonDown(2))
                {
                    currentBlock = World.GetBlock(GetBuilePosition(BuildType.Get));
                }
            }
        }
        Move();

        if (transform.position.y < 0)
        {
            transform.position = startPosition;
        }
    }

    /// <summary>
    /// Steps half a unit from the hit point along the normal: inward for Remove and Get, outward
    /// for Add. For example, a hit at (3, 2, 5) with normal (0, 1, 0) gives (3, 1.5, 5) to remove
    /// and (3, 2.5, 5) to add. When nothing is hit, it returns Vector3.zero.
    /// </summary>
    public Vector3 GetBuilePosition(BuildType type)
    {
        Ray ray = new Ray(Camera.main.transform.position + Camera.main.transform.forward * 1.5f, Camera.main.transform.forward);
        if (Physics.Raycast(ray, out hit, buildDistance))
        {
            switch (type)
            {
                case BuildType.Remove:
                    return hit.point + hit.normal * -0.5f;
                case BuildType.Add:
                    return hit.point + hit.normal * 0.5f;
                case BuildType.Get:
                    return hit.point + hit.normal * -0.5f;
            }
        }
        return Vector3.zero;
    }

    /// <summary>
    /// The corners are floored to block positions, and the box includes both corners on every axis.
    /// </summary>
    private IEnumerator dragBuild(Vector3 corner1, Vector3 corner2, Block block)
    {
        int x = Mathf.FloorToInt(corner1.x);
        int y = Mathf.FloorToInt(corner1.y);
        int z = Mathf.FloorToInt(corner1.z);
        int xx = Mathf.FloorToInt(corner2.x);
        int yy = Mathf.FloorToInt(corner2.y);
        int zz = Mathf.FloorToInt(corner2.z);

        List<Vector3> chunksToUpdate = new List<Vector3>();

        // Each loop steps by the sign of the span and stops one step past it, so x from 2 to 5
        // visits offsets 0 to 3 and x from 5 to 2 visits 0 to -3. Mathf.Sign of 0 is 1, so equal
        // corners visit offset 0 only.
        for (float i = 0; i != xx - x + Mathf.Sign(xx - x); i += Mathf.Sign(xx - x))
        {
            for (float j = 0; j != yy - y + Mathf.Sign(yy - y); j += Mathf.Sign(yy - y))
            {
                for (float k = 0; k != zz - z + Mathf.Sign(zz - z); k += Mathf.Sign(zz - z))
                {
                    Vector3 blockPos = new Vector3(i, j, k) + new Vector3(x, y, z);
                    Vector3 chunkPos = World.GetChunkPos(blockPos);
                    // Blocks are written without a chunk update. Each chunk position is recorded
                    // once, and the loop waits a frame when that chunk does not exist yet.
                    StartCoroutine(World.SetBlockWithNewChunkNoUpdate(blockPos, block));
                    if (!chunksToUpdate.Contains(chunkPos))
                    {
                        chunksToUpdate.Add(chunkPos);
                        if (World.GetChunk(chunkPos) == null)
                        {
                            yield return null;
                        }
                    }
                }
            }
        }

        // so that it doesn't queue up the updates (not necessary)
        for (int i = 0; i < chunksToUpdate.Count; i++)
        {
            // Chunks still missing here are skipped; the others are rebuilt one per frame.
            if (World.GetChunk(chunksToUpdate[i]) != null)
            {
                World.GetChunk(chunksToUpdate[i]).UpdateChunk();
            }
            yield return null;
        }
        yield return null;
    }

    void Move()
    {
    }

    public void Jump()
    {
    }

    /// <summary>
    /// Remove and Get pick the block behind the hit surface, and Add picks the cell in front of it.
    /// </summary>
    public enum BuildType { Add, Remove, Get }
}
