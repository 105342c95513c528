/*
 * A component that holds a GraphicsPipeLineFrontend reference and a number, with no logic of its
 * own.
 */
using UnityEngine;

public class GraphicsPipeLineInformation : MonoBehaviour
{
    public GraphicsPipeLineFrontend BackEnd;
    public int Number;
}
