/*
 * Tracks the pots of one stage. It finds the PotParent and PotCollider1 children, shows how many
 * remain, starts each PotMove with the stage data, and freezes or releases the pots' rigidbodies.
 * Each pot calls PotCountCheck when it breaks, and the stage is reported done once all of them are
 * split.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class PotCount : MonoBehaviour
{
    #region Behaviour

    private PotParent[] _potParentArray;
    private PotCollider1[] _potColliderArray;
    private PotMove[] _potMoveArray;
    private List<Rigidbody> _rigidbodyList = new List<Rigidbody>();
    private int _count;
    private int i;

    private void Awake()
    {
        _potParentArray = GetComponentsInChildren<PotParent>();
        _potColliderArray = GetComponentsInChildren<PotCollider1>();
        // The count starts at the total of both kinds, e.g. 3 parents and 2 colliders show 5.
        UIManager.Instance.PotUpdate(_count = _potParentArray.Length + _potColliderArray.Length);

        _potMoveArray = GetComponentsInChildren<PotMove>();
        // The i-th PotMove child takes the i-th entry of the current stage's row, so _stageIndex
        // is read as 1-based.
        for (i = 0; i < _potMoveArray.Length; i++)
            _potMoveArray[i].MoveStart(DataManager.Instance._stageArray[GM.Instance._stageIndex - 1][i]);
    }

    /// <summary>
    /// Rigidbodies are gathered here, after every child's Awake has set _rigidbody, and then all of
    /// them are frozen.
    /// </summary>
    private void Start()
    {
        for (i = 0; i < _potParentArray.Length; i++)
            _rigidbodyList.Add(_potParentArray[i]._rigidbody);

        for (i = 0; i < _potColliderArray.Length; i++)
            _rigidbodyList.Add(_potColliderArray[i]._rigidbody);

        Lock(true);
    }

    public void PotCountCheck()
    {
        // The shown number drops before the check, so it reaches 0 as the last pot splits.
        UIManager.Instance.PotUpdate(--_count);

        for (i = 0; i < _potParentArray.Length; i++)
            if (_potParentArray[i]._isSplit == false)
                return;

        for (i = 0; i < _potColliderArray.Length; i++)
            if (_potColliderArray[i]._isSplit == false)
                return;

        UIManager.Instance.StageDone();
        AudioManager.Instance.Clear();
    }

    public void Lock(bool isLocked)
    {
        // true makes every pot kinematic so physics leaves it alone; false hands the pots back to
        // physics.
        for (i = 0; i < _rigidbodyList.Count; i++)
            _rigidbodyList[i].isKinematic = isLocked;
    }

    #endregion
}
