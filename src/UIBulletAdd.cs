/*
 * Shows a label with an added bullet count. The label drops from its start position over 45
 * frames, then is parked off to the side, and UIManager is told to refresh the bullet display.
 */
using UnityEngine;
using UnityEngine.UI;

public sealed class UIBulletAdd : MonoBehaviour
{
    #region Behaviour

    private const string MOVEMENT = "Movement";
    private const int FPS = 45;

    private Transform _transform;
    private Text _count;
    private readonly Vector3 _defaultPosition = new Vector3(-350.0f, 50.0f);
    private readonly Vector3 _hide = new Vector3(-700.0f, 50.0f);
    private Vector3 _tempP;
    private float _speed;
    private int i;

    private void Awake()
    {
        _transform = GetComponent<Transform>();
        _count = _transform.Find("Count").GetComponent<Text>();
    }

    public void Move(int count)
    {
        _count.text = count.ToString();
        _tempP = _defaultPosition;
        // The drop per frame is (115 − display y) / 45; with a display y of 25 that is 2, so the
        // label goes from 50 to −40.
        _speed = (115.0f - UIManager.Instance._bulletUIPosition.y) / FPS;

        // A label still flying starts again from the top with the new count.
        StopCoroutine(MOVEMENT);
        StartCoroutine(MOVEMENT);
    }

    private System.Collections.IEnumerator Movement()
    {
        for (i = 0; i < FPS; i++)
        {
            _tempP.y -= _speed;
            _transform.localPosition = _tempP;
            yield return null;
        }

        // Parking at x −700 keeps the label out of view until the next Move resets it.
        _transform.localPosition = _hide;
        UIManager.Instance.BulletUpdate();

        StopCoroutine(MOVEMENT);
    }

    #endregion
}
