using UnityEngine;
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
    private RaycastHit hit;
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
        // Captured in Awake, before any movement, so falling below y 0 always returns the player
        // to where the scene placed them.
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
        // The int overload of Random.Range excludes its upper bound, so the index runs from 0 to
        // blockCount - 1.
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
        }
        Move();

        if (transform.position.y < 0)
        {
            transform.position = startPosition;
        }
    }

    public Vector3 GetBuilePosition(BuildType type)
    {
        // The ray starts 1.5 units ahead of the camera, so surfaces closer than that are never
        // hit.
        Ray ray = new Ray(Camera.main.transform.position + Camera.main.transform.forward * 1.5f, Camera.main.transform.forward);
        if (Physics.Raycast(ray, out hit, buildDistance))
        {
            switch (type)
            {
                case BuildType.Remove:
                    // Stepping half a block against the normal lands inside the hit block.
                    // Stepping with it lands in the empty cell in front. For a hit at (3, 5, 2)
                    // with normal (0, 1, 0), Remove gives (3, 4.5, 2) and Add gives (3, 5.5, 2).
                    return hit.point + hit.normal * -0.5f;
                case BuildType.Add:
                    return hit.point + hit.normal * 0.5f;
                case BuildType.Get:
                    return hit.point + hit.normal * -0.5f;
            }
        }
        // A miss also returns the origin, so callers cannot tell it apart from a real hit at (0,
        // 0, 0).
        return Vector3.zero;
    }

    void Move()
    {
    }

    public void Jump()
    {
    }

    public enum BuildType { Add, Remove, Get }
}
