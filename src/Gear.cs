using UnityEngine;

public class Gear : MonoBehaviour { }
