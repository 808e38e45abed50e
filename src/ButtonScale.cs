/*
 * Turns a click into a press animation: the button shrinks over five frames, plays the button
 * sound, grows back over five frames, and only then runs the assigned action.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public sealed class ButtonScale : ButtonEnhanced
{
    #region Behaviour

    private const string BUTTON = "Button";
    private const int FPS = 5;

    private Transform _transform;
    private Vector3 _tempS;
    private int i;

    private void Awake()
    {
        _transform = GetComponent<Transform>();
    }

    #endregion


    #region Interface

    public override void OnPointerClick(PointerEventData eventData)
    {
        StartCoroutine(BUTTON);
    }

    #endregion


    #region Coroutine

    private System.Collections.IEnumerator Button()
    {
        _tempS = _transform.localScale;

        for(i = 0; i < FPS; i++)
        {
            // Each frame takes 0.025 off y and copies y into x, so a scale of 1 reaches 0.875
            // after five frames; z is never changed.
            _tempS.x = _tempS.y -= 0.125F / FPS;
            _transform.localScale = _tempS;
            yield return null;
        }

        AudioManager.Instance.Button();

        for (i = 0; i < FPS; i++)
        {
            _tempS.x = _tempS.y += 0.125F / FPS;
            _transform.localScale = _tempS;
            yield return null;
        }

        _method();
        StopCoroutine(BUTTON);
    }

    #endregion
}
