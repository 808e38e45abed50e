/*
 * Turns a mouse press into a shot. A press over no UI graphic casts a ray from the main camera,
 * and a hit on a collider named Shoot or tagged Lazer reports the shot to GM, takes a bullet
 * object from DataManager and fires it at the hit point. _isReloading then blocks shooting until
 * Reloading runs 0.25 seconds later. Reloading either re-enables shooting or, with no bullets
 * left, shows the fail text and calls GG two seconds on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public sealed class Player : MonoBehaviour
{
    /// <summary>
    /// Method names for Invoke; they must match Reloading and GG exactly, or the delayed calls
    /// silently never run.
    /// </summary>
    private const string _reload = "Reloading"; 
    private const string _gg = "GG";
    private const string SHOOT = "Shoot";
    private const string LAZER = "Lazer";
    private GameObject _bullet;
    private Ray _ray;
    private RaycastHit _raycastHit;
    private EventSystem _eventSystem;
    private GraphicRaycaster _graphicRaycaster;
    private PointerEventData _eventData;
    private List<RaycastResult> _resultList = new List<RaycastResult>(1);

    public bool _isReloading { get; set; }

    private void Awake()
    {
        _eventSystem = GM.Instance._root.Find("EventSystem").GetComponent<EventSystem>();
        _graphicRaycaster = GM.Instance._root.Find("Canvas").GetComponent<GraphicRaycaster>();
    }

    /// <summary>
    /// GetMouseButtonDown is true only in the frame of the press, so this must be called every
    /// frame to catch clicks.
    /// </summary>
    public void Shoot()
    {
        if (0 < GM.Instance._bulletCount && !_isReloading)
            if (Input.GetMouseButtonDown(0) && CheckGuiRaycastObjects())
            {
                _ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(_ray, out _raycastHit))
                    if (SHOOT == _raycastHit.collider.name || _raycastHit.collider.CompareTag(LAZER))
                    {
                        _isReloading = true;
                        AudioManager.Instance.Shoot();
                        GM.Instance._lockCount = 0;
                        GM.Instance.ExtraScoreSub();
                        GM.Instance._potCount.Lock(GM.Instance._isLocked = false);
                        GM.Instance.BulletCountChange(false, 1);
                        _bullet = DataManager.Instance.BulletGet();
                        _bullet.GetComponent<Bullet>().Fire(_raycastHit.point);
                        Invoke(_reload, 0.25f);
                    }
            }
    }
    private void Reloading()
    {
        if (0 == GM.Instance._bulletCount)
        {
            Invoke(_gg, 2);
            UIManager.Instance.GG(false);
            AudioManager.Instance.GG();

        } else
        {
            _isReloading = false;
        }
    }
    private void GG()
    {
        GM.Instance.GG();
    }
    private bool CheckGuiRaycastObjects()
    {
        _eventData = new PointerEventData(_eventSystem)
        {
            pressPosition = Input.mousePosition,
            position = Input.mousePosition
        };
        _resultList.Clear();
        _graphicRaycaster.Raycast(_eventData, _resultList);
        // True when no UI graphic is under the pointer, so taps on buttons never also fire a shot.
        return 0 == _resultList.Count;
    }
}
