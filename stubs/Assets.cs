// Stand-ins for the UniRate and CFX_SpawnSystem assets: empty types, as the game only has fields of them.
using UnityEngine;

public class UniRate : MonoBehaviour { }
public class CFX_SpawnSystem : MonoBehaviour { }
