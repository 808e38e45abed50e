/*
 * A pooled projectile. Fire resets it, aims it from DataManager's start position at a point 1.25
 * units above the target, turns physics on, pushes it and starts a spin coroutine. Touching
 * anything not tagged Launcher stops the spin, and entering a Lazer trigger hands the bullet back
 * to DataManager's pool.
 */
using System.Collections;
using UnityEngine;

public sealed class Bullet : MonoBehaviour
{
    private const int _forceTimes = 300;
    private const string ROTATE = "Rotate";
    private const string LAUNCHER = "Launcher";
    private const string LAZER = "Lazer";
    private const char _0 = '0';
    private const char _1 = '1';
    private const char _4 = '4';
    private Transform _transform;
    private Rigidbody _rigidbody;
    private string _name;
    private int i;
    public int _hitCount { get; set; }

    private void Awake()
    {
        _transform = GetComponent<Transform>();
        _rigidbody = GetComponent<Rigidbody>();
        _name = name;
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (!collision.gameObject.CompareTag(LAUNCHER))
        {
            StopCoroutine(ROTATE);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag(LAZER))
        {
            DataManager.Instance.BulletCollection(gameObject);
        }
    }

    public void Fire(Vector3 target)
    {
        _hitCount = 2;
        target.y += 1.25f;
        _transform.position = DataManager.Instance._bulletStartPosition;
        _transform.LookAt(target);
        _rigidbody.useGravity = true;
        _rigidbody.isKinematic = false;
        // The offset is not normalised, so the push grows with distance: from start (0, 2.5, -14)
        // to aim point (0, 1.25, 0) the force is (0, -375, 4200).
        _rigidbody.AddForce((target - _transform.position) * _forceTimes);
        // A spin left from the previous shot is stopped, so only this shot's spin runs.
        StopCoroutine(ROTATE);
        StartCoroutine(ROTATE);
    }

    private IEnumerator Rotate()
    {
        i = 0;
        // 180 steps of 15 degrees, each waiting GM's shared delay of about 1/60 s, spin the bullet
        // for about three seconds. Character 6 of the name captured in Awake picks the axis, so
        // the name needs at least seven characters.
        while (180 > i)
        {
            if (_0 == _name[6] || _1 == _name[6] || _4 == _name[6])
            {
                _transform.Rotate(Vector3.up, 15);
            }
            else
            {
                _transform.Rotate(Vector3.forward, -15);
            }
            yield return GM.Instance._waitForFrame;
            ++i;
        }
        StopCoroutine(ROTATE);
    }
}
