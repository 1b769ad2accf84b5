// Stand-in for Unity Netcode: only the base class the game's components derive from.
using UnityEngine;

namespace Unity.Netcode
{
    public class NetworkBehaviour : MonoBehaviour
    {
    }
}
