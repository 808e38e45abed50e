/*
 * Scatters a broken pot's pieces. On the first Split every child rigidbody is made non-kinematic,
 * pushed by a random force and faded out, and _isExploded makes later calls do nothing.
 */
using UnityEngine;

public sealed class PotSplit : MonoBehaviour
{
    #region Behaviour

    private const string HIDE = "Hide";
    private const float _force = 5.0f;

    private Rigidbody[] _rigidbodyArray;
    private Vector3 _tempF;
    private int i;

    public bool _isExploded { get; set; }

    private void Awake()
    {
        _rigidbodyArray = GetComponentsInChildren<Rigidbody>();
    }

    public void Split()
    {
        if (_isExploded == false)
        {
            _isExploded = true;

            for (i = 0; i < _rigidbodyArray.Length; i++)
            {
                _rigidbodyArray[i].isKinematic = false;
                // _tempF.x is never set, so it stays 0 and each push lies in the y-z plane, with
                // each component between −5 and 5.
                _tempF.y = Random.Range(-_force, _force);
                _tempF.z = Random.Range(-_force, _force);
                _rigidbodyArray[i].AddForce(_tempF);

                // Each piece gets its own fade, started by name with its MeshRenderer as the
                // argument.
                StartCoroutine(HIDE, _rigidbodyArray[i].GetComponent<MeshRenderer>());
            }
        }
    }

    private System.Collections.IEnumerator Hide(MeshRenderer meshRenderer)
    {
        Color color = meshRenderer.material.color;

        // Ten steps of 0.1 bring an opaque piece to zero alpha over ten frames.
        for (int i = 0; i < 10; i++)
        {
            color.a -= 0.1f;
            meshRenderer.material.color = color;
            yield return null;
        }

        StopCoroutine(HIDE);
    }

    #endregion
}
