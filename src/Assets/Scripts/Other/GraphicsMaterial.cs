/*
 * Keeps a reference to the MeshRenderer on its own GameObject, fetched each time UpdateLogic runs.
 */
using UnityEngine;

public class GraphicsMaterial : MonoBehaviour
{
    public MeshRenderer MeshRender;

    public void UpdateLogic()
    {
        MeshRender = GetComponent<MeshRenderer>();
    }
}
