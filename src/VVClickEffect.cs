/*
 * Spawns a particle effect wherever the left mouse button is pressed, seen through a child camera
 * that renders only a dedicated layer. Effects come from VVClickEffectPool when one is free. When
 * an effect finishes, its VVClickEffectHide sends CE_Collect upward, which returns it to the pool.
 * Changing the prefab or ignorePause drains the pool and destroys the spawned effects, so no
 * instance built for the old setup is reused.
 */
using UnityEngine;

[ExecuteInEditMode]
public class VVClickEffect : MonoBehaviour
{
    public const string kClickEffectLayerName = "VVClickEffect";

    //public vars
    public GameObject clickEffectPrefab
    {
        get { return _clickEffectPrefab; }
        set
        {
            if (_clickEffectPrefab != value)
            {
                _clickEffectPrefab = value;
                if (_clickEffectPrefab != null)
                {
                    // The prefab asset itself is moved onto the effect layer, so each new instance
                    // is already visible to the effect camera.
                    SetLayerRecursively(_clickEffectPrefab, LayerMask.NameToLayer(kClickEffectLayerName));
                    DestroyAllExisting();
                }
            }
        }
    }
    public Camera effectCamera { get; private set; }
    public VVClickEffectPool pool { get; private set; }
    public bool ignorePause
    {
        get { return _ignorePause; }
        set
        {
            if (_ignorePause != value)
            {
                _ignorePause = value;
                // Pooled effects were set up for the old mode, so they are discarded.
                DestroyAllExisting();
            }
        }
    }


    //private vars
    [SerializeField]
    private GameObject _clickEffectPrefab;
    [SerializeField]
    private bool _ignorePause;


    #region Unity
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        // Needs a child named ClickEffectCamera; DestroyAllExisting uses the same name to spare
        // it.
        effectCamera = transform.Find("ClickEffectCamera").GetComponent<Camera>();
        pool = new VVClickEffectPool();
    }


	void Update () 
    {
        if (Input.GetMouseButtonDown(0))
        {
            GameObject go = pool.GetFree();
            if (go != null)
            {
                go.SetActive(true);
            }
            else
            {
                go = Instantiate(clickEffectPrefab);
            }
            Vector3 effectPoint = effectCamera.ScreenToWorldPoint(Input.mousePosition);
            // Parenting under this object lets SendMessageUpwards from VVClickEffectHide reach
            // CE_Collect.
            go.transform.parent = transform;
            go.transform.position = new Vector3(effectPoint.x, effectPoint.y, effectPoint.z);
            go.GetComponent<ParticleSystem>().Play();
            if(ignorePause)
            {
                VVUnpauseParticleSystem[] pss = go.GetComponentsInChildren<VVUnpauseParticleSystem>();
                foreach (var ps in pss)
                {
                    ps.enabled = true;
                }
                // Effects that ignore the pause are destroyed instead of pooled when they finish.
                go.GetComponent<VVClickEffectHide>().MarkReuseable(false);
            }
            else
            {
                go.GetComponent<ParticleSystem>().enableEmission = true;
            }
        }
    }

    #endregion

    void CE_Collect(GameObject effectGO)
    {
        pool.Collect(effectGO);
    }

    #region Public
    /// <summary>
    /// Checks if the particle system prefab and layers are setup correctly
    /// </summary>
    /// <returns></returns>
    public bool IsInited()
    {
        int layer = LayerMask.NameToLayer(kClickEffectLayerName);
        // The camera must cull exactly that one layer; layer 8, for example, needs a culling mask
        // of 256.
        return (layer != -1) && IsLayerSetRecursively(gameObject, layer) && (effectCamera.cullingMask == (1 << layer));
    }

    //Called by editor win when we create a new separate layer for our client effects
    public void SetCameraCulling(int effectLayer)
    {
        effectCamera.cullingMask = 1 << effectLayer;
    }

    //Called when we select a different particle system
    public void SetLayerRecursively(int newLayer)
    {
        SetLayerRecursively(gameObject, newLayer);
    }


    //Recursively sets the clicking effect prefab to the correct layer as well as all its children
    private void SetLayerRecursively(GameObject obj, int newLayer)
    {
        obj.layer = newLayer;
        foreach (Transform child in obj.transform)
        {
            SetLayerRecursively(child.gameObject, newLayer);
        }
    }

    private bool IsLayerSetRecursively(GameObject obj, int newLayer)
    {
        if (obj.layer == newLayer)
        {
            foreach (Transform child in obj.transform)
            {
                // Fails on the first child subtree that is not on the layer; a mismatch at the
                // root returns false without checking the children.
                if (!IsLayerSetRecursively(child.gameObject, newLayer))
                {
                    return false;
                }
            }
            return true;
        }
        return false;
    }

    public bool IsConfigOK()
    {
        // Update plays the ParticleSystem and calls VVClickEffectHide on each effect, so the
        // prefab needs both.
        return (clickEffectPrefab != null)
            && (clickEffectPrefab.GetComponent<ParticleSystem>() != null)
            && (clickEffectPrefab.GetComponent<VVClickEffectHide>() != null);
    }
    #endregion

    #region Private

    private void DestroyAllExisting()
    {
        // The pool is null until Awake has run.
        if (pool != null)
        {
            pool.Drain();
        }

        foreach (Transform tran in transform)
        {
            // Every child except the effect camera is a spawned effect, matched by name.
            if (tran.gameObject.name != effectCamera.gameObject.name)
            {
                Destroy(tran.gameObject);
            }
        }
    }

    #endregion
}
