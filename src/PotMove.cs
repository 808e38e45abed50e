/*
 * Moves an object between two offsets taken from a PotStage, either back and forth or repeatedly
 * along one leg. MoveStart turns the stage's endpoints into per-frame steps and starts an endless
 * coroutine. That coroutine walks _fps frames per leg, then waits GM's shared one-second wait.
 */
using UnityEngine;

public sealed class PotMove : MonoBehaviour
{
    #region Behaviour

    private Transform _transform;
    private PotStage _potStage;
    private Vector3 _defaultPosition;
    private Vector3 _tempP;
    private float _x;
    private float _y;
    private float _z;
    private float _x0;
    private float _x1;
    private float _y0;
    private float _y1;
    private float _z0;
    private float _z1;
    private bool _direction;
    private int _fps;

    public void MoveStart(PotStage potStage)
    {
        _potStage = potStage;
        _fps = _potStage._fps;
        _transform = GetComponent<Transform>();
        // _x1 is the first leg's step: with x0 0, x1 2 and fps 180 it is −2/180, and subtracting
        // it each frame moves +2 over the leg; _x0 is the opposite step.
        _x1 = (_potStage._x0 - _potStage._x1) / _fps;
        _y1 = (_potStage._y0 - _potStage._y1) / _fps;
        _z1 = (_potStage._z0 - _potStage._z1) / _fps;
        _x0 = (_potStage._x1 - _potStage._x0) / _fps;
        _y0 = (_potStage._y1 - _potStage._y0) / _fps;
        _z0 = (_potStage._z1 - _potStage._z0) / _fps;
        // Offsets are relative to where the object stands now, and a one-way stage snaps back to
        // this spot after each leg.
        _defaultPosition = _tempP = _transform.localPosition;

        StartCoroutine(Move());
    }

    private System.Collections.IEnumerator Move()
    {
        while (true)
        {
            if (_direction)
            {
                _x = _x0;
                _y = _y0;
                _z = _z0;
            }
            else
            {
                _x = _x1;
                _y = _y1;
                _z = _z1;
            }

            for (int i = 0; i < _fps; i++)
            {
                _tempP.x -= _x;
                _tempP.y -= _y;
                _tempP.z -= _z;
                _transform.localPosition = _tempP;

                yield return null;
            }

            // One-way stages restart from the start position each time; the others reverse and
            // retrace the leg.
            if (_potStage._isOneWay)
                _transform.localPosition = _tempP = _defaultPosition;
            else
                _direction = !_direction;

            yield return GM.Instance._waitFor1S;
        }
    }

    #endregion
}
