/*
 * A first-in first-out store of finished click effects, filled by Collect and emptied by GetFree
 * or Drain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VVClickEffectPool
{
    //private vars
    Queue<GameObject> _reusePool = new Queue<GameObject>();

    #region Public
    public GameObject GetFree()
    {
        if (_reusePool.Count > 0)
        {
            return _reusePool.Dequeue();
        }
        // Null tells the caller to instantiate a fresh effect.
        return null;
    }

    public void Collect(GameObject effectGO)
    {
        _reusePool.Enqueue(effectGO);
    }

    public void Drain()
    {
        int count = _reusePool.Count;
        for (; count != 0; count--)
        {
            // Drain destroys each queued object rather than just dropping it.
            Object.Destroy(_reusePool.Dequeue());
        }
        _reusePool.Clear();
    }

    public int PoolCount()
    {
        return _reusePool.Count;
    }
    #endregion
}
