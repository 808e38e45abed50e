/*
 * A breakable pot made of an intact child "00" and a pieces child "01" that holds PotSplit. Split
 * marks the pot broken, scores 10, reparents it under PotCount and updates the count. It then
 * hides the intact body, puts the pieces where it stood, scatters them and plays the sound.
 * PotStage holds the start and end offsets, the one-way flag and the frame count that PotMove
 * reads.
 */
using UnityEngine;

public sealed class PotParent : MonoBehaviour
{
    #region Behaviour

    private const string _pot00 = "00";
    private const string _pot01 = "01";
    private PotCount _potCount;
    private GameObject _potCollider;
    private PotSplit _potSplit;
    private AudioSource _audioSource;

    public Rigidbody _rigidbody { get; set; }
    public bool _isSplit { get; set; }

    private void Awake()
    {
        _potCount = transform.parent.parent.GetComponent<PotCount>();
        _potCollider = transform.Find(_pot00).gameObject;
        _potSplit = transform.Find(_pot01).GetComponent<PotSplit>();
        // PotCount freezes and releases this rigidbody, which belongs to the intact child and not
        // to this object.
        _rigidbody = _potCollider.GetComponent<Rigidbody>();
        _audioSource = GetComponent<AudioSource>();
    }

    public void Split()
    {
        _isSplit = true;
        GM.Instance.ScoreAdd(10);
        
        transform.SetParent(_potCount.transform);
        _potCount.PotCountCheck();
        _potCollider.SetActive(false);
        // The pieces take the intact body's current world pose, which physics may have moved,
        // before they are shown.
        _potSplit.transform.position = _potCollider.transform.position;
        _potSplit.transform.rotation = _potCollider.transform.rotation;
        _potSplit.gameObject.SetActive(true);
        _potSplit.Split();

        Audio(true);
    }

    /// <summary>
    /// Passes isPlane to the audio manager; Split passes true.
    /// </summary>
    public void Audio(bool isPlane)
    {
        AudioManager.Instance.PotAudioPlay(_audioSource, isPlane);
    }

    #endregion
}


public sealed class PotStage
{
    public float _x0;
    public float _y0;
    public float _z0;
    public float _x1;
    public float _y1;
    public float _z1;

    /// <summary>
    /// Only the x offsets are required. y and z default to 0, so the pot stays put on those axes,
    /// and fps sets the frames per leg.
    /// </summary>
    public PotStage(bool isOneWay, float x0, float x1, float y0 = 0.0f, float y1 = 0.0f, float z0 = 0.0f, float z1 = 0.0f, int fps = 180)
    {
        _isOneWay = isOneWay;
        _x0 = x0;
        _y0 = y0;
        _z0 = z0;
        _x1 = x1;
        _y1 = y1;
        _z1 = z1;
        _fps = fps;
    }

    public bool _isOneWay { get; set; }
    public int _fps { get; set; }
}
