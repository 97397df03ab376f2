// Stand-in for NGUI's UIGrid: src/ only uses it as a parent object for list items.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
}
