/*
 * Holds one map's respawn points; NoRagColCheck copies them in order and cycles through them.
 */
using UnityEngine;

public class MapPlayerRespawn : MonoBehaviour
{
    public Transform[] thisMapRespawnPositions;
}
