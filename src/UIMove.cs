using UnityEngine;

public sealed class UIMove : MonoBehaviour
{
    #region Behaviour

    private const int FPS = 5;
    private const string MOVEMENT = "Movement";

    private Transform _transform;
    private Vector3 _tempP;
    private bool _isX;
    private int i;

    private void Awake()
    {
        _transform = GetComponent<Transform>();
    }

    public void MoveStart(bool isX, float target)
    {
        _isX = isX;
        // Started by name, so it can be stopped by that name: a move still running is stopped
        // first, and the new one starts from where the element is.
        StopCoroutine(MOVEMENT);
        StartCoroutine(MOVEMENT, target);
    }

    private System.Collections.IEnumerator Movement(float target)
    {
        _tempP = _transform.localPosition;
        float range = _isX ? (target - _transform.localPosition.x) / FPS : (target - _transform.localPosition.y) / FPS;

        for (i = 0; i < FPS; i++)
        {
            if (_isX)
                _tempP.x += range;
            else
                _tempP.y += range;
            _transform.localPosition = _tempP;
            yield return GM.Instance._waitForFrame;
        }

        // Snaps to the exact target so float rounding in the steps leaves no drift.
        if (_isX)
            _tempP.x = target;
        else
            _tempP.y = target;
        _transform.localPosition = _tempP;

        StopCoroutine(MOVEMENT);
    }

    #endregion
}
