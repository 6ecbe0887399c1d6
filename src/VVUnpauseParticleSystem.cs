/*
 * Keeps its ParticleSystem advancing while the game is paused by stepping it with real elapsed
 * time, and stops it after one duration.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class VVUnpauseParticleSystem : MonoBehaviour 
{
    private float _timeAtLastFrame;
    private ParticleSystem _particleSystem;
    private float _deltaTime;

    public void Awake()
    {
        _timeAtLastFrame = Time.realtimeSinceStartup;
        _particleSystem = gameObject.GetComponent<ParticleSystem>();
    }

    //Update deltaTime manually since ParticleSystem won't play in pause state
    public void Update()
    {
        // Real time is used because it keeps running when the time scale is 0; at 60 frames a
        // second, each step is about 0.017 seconds.
        _deltaTime = (Time.realtimeSinceStartup - _timeAtLastFrame);
        _timeAtLastFrame = Time.realtimeSinceStartup;
        if (Time.timeScale == 0.0f)
        {
            _particleSystem.Simulate(_deltaTime, false, false);
            _particleSystem.Play();
            if (!(_particleSystem.time < _particleSystem.duration))
            {
                _particleSystem.Stop();
            }
        }
    }
}
