/*
 * A pot that counts as broken on its first plane contact, with no pieces of its own. That contact
 * scores 10, moves the pot under PotCount, updates the remaining count, plays a sound and fades
 * the pot out. Bullet hits only use up a bullet's hit count.
 */
using UnityEngine;

public sealed class PotCollider1 : PotCollider
{
    #region Behaviour

    private const string HIDE = "Hide";

    private PotCount _potCount;
    private AudioSource _audioSource;
    private MeshRenderer _meshRenderer;
    private Color _tempC;

    public Rigidbody _rigidbody { get; set; }
    public bool _isSplit { get; set; }

    private void Awake()
    {
        _rigidbody = GetComponent<Rigidbody>();
        // PotCount sits on the grandparent; PlaneEnter later reparents this pot straight under it.
        _potCount = transform.parent.parent.GetComponent<PotCount>();
        _audioSource = GetComponent<AudioSource>();
        _meshRenderer = GetComponent<MeshRenderer>();
    }

    protected override void PlaneEnter()
    {
        // _isSplit stops later plane contacts from scoring or counting the same pot twice.
        if(_isSplit == false)
        {
            _isSplit = true;
            GM.Instance.ScoreAdd(10);
            transform.SetParent(_potCount.transform);
            _potCount.PotCountCheck();
            AudioManager.Instance.PotAudioPlay(_audioSource, true);

            _tempC = _meshRenderer.material.color;
            StartCoroutine(HIDE);
        }
    }

    private System.Collections.IEnumerator Hide()
    {
        // Ten steps of 0.1 take an opaque colour's alpha to zero over ten frames.
        for (int i = 0; i < 10; i++)
        {
            _tempC.a -= 0.1f;
            _meshRenderer.material.color = _tempC;
            yield return null;
        }

        StopCoroutine(HIDE);
    }

    protected override void BulletEnter(Bullet bullet)
    {
        // Only a bullet with hits left loses one and plays the sound; a spent bullet has no effect
        // here.
        if(0 < bullet._hitCount)
        {
            --bullet._hitCount;
            AudioManager.Instance.PotAudioPlay(_audioSource, false);
        }
    }

    #endregion
}
