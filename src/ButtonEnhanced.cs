/*
 * Runs the action stored in _method when the pointer clicks this object; subclasses can replace
 * that click handling.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonEnhanced : MonoBehaviour, IPointerClickHandler
{
    #region Behaviour

    public UnityEngine.Events.UnityAction _method { get; set; }

    #endregion


    #region Interface

    public virtual void OnPointerClick(PointerEventData eventData)
    {
        _method();
    }

    #endregion
}
