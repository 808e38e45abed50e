/// <summary>
/// Splits the parent PotParent on plane contact unless it is already split; a bullet contact spends
/// one of that bullet's remaining hits and calls the parent's Audio.
/// </summary>
public sealed class PotCollider0 : PotCollider
{
    private PotParent _potParent;
    private void Awake()
    {
        _potParent = transform.parent.GetComponent<PotParent>();
    }
    #region override

    protected override void PlaneEnter()
    {
        if (!_potParent._isSplit)
            _potParent.Split();
    }

    protected override void BulletEnter(Bullet bullet)
    {
        if (0 < bullet._hitCount)
        {
            bullet._hitCount--;
            _potParent.Audio(false);
        }
    }
    #endregion override
}
