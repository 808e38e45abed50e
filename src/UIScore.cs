/*
 * Shows a score popup that starts near the top at a random x and moves in 30 equal steps to the
 * given target. It then turns invisible and passes itself back to UIManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIScore : MonoBehaviour
{
    #region Behaviour

    private const string MOVEMENT = "Movement";
    private const int FPS = 30;

    private static readonly Vector3 _defaultPosition = new Vector3(0.0f, +300.0f);

    private Transform _transform;
    private Text _text;
    private Vector3 _tempP;
    private float _x;
    private float _y;

    private void Awake()
    {
        _transform = GetComponent<Transform>();
        _text = GetComponent<Text>();
    }

    public void Move(Vector3 target, int score)
    {
        _tempP = _defaultPosition;
        // The integer Range excludes its maximum, so the offset runs from −100 to 100 inclusive.
        _tempP.x += Random.Range(-100, +101);
        _transform.localPosition = _tempP;

        // The steps are fixed per call: going from (50, 300) to (200, 0), each frame moves 5 right
        // and 10 down.
        _x = ((target.x - _tempP.x) / FPS);
        _y = ((target.y - _tempP.y) / FPS);

        _text.text = "+" + score.ToString();
        _text.color = Color.white;

        StartCoroutine(MOVEMENT);
    }

    private System.Collections.IEnumerator Movement()
    {
        for (int i = 0; i < FPS; i++)
        {
            _tempP.x += _x;
            _tempP.y += _y;
            _transform.localPosition = _tempP;

            yield return null;
        }

        // A clear colour hides the text while the object stays active.
        _text.color = Color.clear;
        UIManager.Instance.UIScoreCollection(this);

        StopCoroutine(MOVEMENT);
    }

    #endregion
}
