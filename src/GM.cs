/*
 * Runs the stage loop as a singleton created on first access to Instance, and Start finds the
 * Player under _root. Every frame it calls Player.Shoot. While the stage is unlocked and the
 * player is not reloading, it counts frames until it locks the stage's PotCount. StageCreate swaps
 * in the next stage prefab, and running past the last prefab calls GG, which resets the run.
 */
using UnityEngine;

public sealed class GM : MonoBehaviour
{
    private Transform _transform;
    private GameObject _stage;
    public Transform _root { get; set; }
    public Player _player { get; set; }
    public PotCount _potCount { get; set; }
    public bool _isLocked { get; set; } = true;
    /// <summary>
    /// Cached waits shared with other scripts; the frame wait is about 1/60 s.
    /// </summary>
    public WaitForSeconds _waitFor1S = new(1f), _waitForFrame = new(.016666668f);
    public int _scoreCount { get; set; }
    public int _bulletCount { get; set; }
    public int _stageIndex { get; set; }
    public int _lockCount { get; set; }
    private int _extraScore, _addBullet = 10;
    private static GM _instance;
    public static GM Instance => GetInstance();

    private void Start()
    {
        _transform = GetComponent<Transform>();
        _player = _root.Find("Player").GetComponent<Player>();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            StageCreate();
        }
        if (!_isLocked && !_player._isReloading)
        {
            // The pre-increment makes the lock trigger on the 301st counted frame. The assignment
            // sets _isLocked to true and passes that value to Lock.
            if (300 < ++_lockCount)
            {
                _potCount.Lock(_isLocked = true);
                _lockCount = 0;
            }
        }
        _player.Shoot();
    }

    public void StageCreate()
    {
        if (DataManager.Instance._stagePrefabArray.Length > _stageIndex)
        {
            _player._isReloading = false;
            if (0 < _extraScore)
            {
                ScoreAdd(_extraScore);
            }
            // Every stage starts with 100 extra score. ExtraScoreSub takes 20 at a time, reaching
            // 0 after five calls, and whatever remains is added when the next stage is created.
            _extraScore = 100;
            DataManager.Instance.BulletCollectionAll();
            if (null != _stage)
            {
                Destroy(_stage);
            }
            UIManager.Instance.StageUpdate();
            // Bullets are granted on stage indices 0, 5, 10 and so on, in amounts that grow by two
            // each time: 10, then 12, then 14.
            if (0 == _stageIndex % 5)
            {
                _bulletCount += _addBullet;
                UIManager.Instance.BulletAdd(_addBullet);
                _addBullet += 2;
            }
            _stage = Instantiate(DataManager.Instance._stagePrefabArray[_stageIndex++], Vector3.zero, Quaternion.identity, _transform);
            _potCount = _stage.GetComponent<PotCount>();
        }
        else
        {
            GG();
        }
    }

    public void GG()
    {
        // Zeroing _extraScore means leftover bonus from the current stage is not awarded.
        _stageIndex = _bulletCount = _scoreCount = _extraScore = 0;
        _addBullet = 10;
        if (null != _stage)
        {
            Destroy(_stage);
        }
        DataManager.Instance.BulletCollectionAll();
        UIManager.Instance.UIOver();
    }

    public void BulletCountChange(bool isAdd, int count)
    {
        _bulletCount = isAdd ? _bulletCount + count : _bulletCount - count;
        UIManager.Instance.BulletUpdate();
    }

    public void ScoreAdd(int addScore)
    {
        _scoreCount += addScore;
        UIManager.Instance.ScoreAdd(addScore);
    }

    public void ExtraScoreSub()
    {
        if (1 < _extraScore)
        {
            _extraScore -= 20;
        }
    }

    private static GM GetInstance()
    {
        if (null == _instance)
        {
            _instance = new GameObject("GM").AddComponent<GM>();
        }
        return _instance;
    }
}
