/*
 * Tints each cube on start with UIManager's current cube color.
 */
using UnityEngine;

public class Cube : MonoBehaviour
{
    private void Start()
    {
        GetComponent<MeshRenderer>().material.color = UIManager.Instance._cubeColor;
    }
}
