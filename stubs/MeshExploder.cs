// Stand-in for the mesh-explosion effect, which can't be had here: it takes the Explode message and does nothing.
using UnityEngine;

public class MeshExploder : MonoBehaviour
{
    void Explode()
    {
    }
}
