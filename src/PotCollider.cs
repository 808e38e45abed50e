/*
 * Routes each collision by the other object's tag: Plane goes to PlaneEnter, Bullet goes to
 * BulletEnter with its Bullet component, and anything else is ignored.
 */
using UnityEngine;

public abstract class PotCollider : MonoBehaviour
{
    private const string PLANE = "Plane";
    private const string BULLET = "Bullet";
    protected void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag(PLANE))
            PlaneEnter();
        else if (collision.gameObject.CompareTag(BULLET))
            BulletEnter(collision.gameObject.GetComponent<Bullet>());
    }

    protected abstract void PlaneEnter();
    protected abstract void BulletEnter(Bullet bullet);
}
