/*
 * Watches its effect's ParticleSystem. Once the system stops, it either hands the object back to
 * the pool through CE_Collect and deactivates it, or destroys it if it is marked not reusable.
 */
using UnityEngine;

public class VVClickEffectHide : MonoBehaviour
{
    //private vars
    private bool _reuseable;
    private ParticleSystem _particleSystem;


    #region Unity
    void Awake()
    {
        _particleSystem = gameObject.GetComponent<ParticleSystem>();
        // Effects start out reusable; VVClickEffect clears this for effects that ignore the pause.
        _reuseable = true;
    }

    void Update()
    {
        if (_particleSystem.isStopped || _particleSystem.time == -1.0f)
        {
            if (gameObject.activeInHierarchy)
            {
                if (_reuseable)
                {
                    SendMessageUpwards("CE_Collect", gameObject);
                    gameObject.SetActive(false);
                }
                else
                {
                    Destroy(gameObject);
                }
            }
        }
    }
    #endregion

    #region Public

    public void MarkReuseable(bool flag)
    {
        _reuseable = flag;
    }
    #endregion
}
