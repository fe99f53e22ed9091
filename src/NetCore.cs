/*
 * Lets balls collide with the net cloth. It keeps up to ten sphere collider pairs and hands the
 * whole array to the Cloth each time a ball is added.
 */
using UnityEngine;

public class NetCore : MonoBehaviour
{
    public static NetCore share;
    public Cloth _net;
    ClothSphereColliderPair[] _colPair;

    void Awake()
    {
        share = this;
        _colPair = new ClothSphereColliderPair[10];
    }

    public void addBallCollider2Net(SphereCollider collider)
    {
        for(int i = 0; i < _colPair.Length; ++i)
        {
            // Fills the first empty slot; once all ten are used, further balls are not added.
            if(_colPair[i].first == null)
            {
                _colPair[i].first = collider;
                _net.sphereColliders = _colPair;
                return;
            }
        }
    }
}
