/*
 * Steps the attached particle system by hand, using real elapsed time, so the effect advances even
 * when Time.timeScale is zero or slowed.
 */
using UnityEngine;

public class ParticaleAnimator : MonoBehaviour {

    private ParticleSystem particle;

    private double lastTime;

    void Awake()
    {
        particle = GetComponent<ParticleSystem>();
    }

    void Start() {
        lastTime = Time.realtimeSinceStartup;
    }

    // Update is called once per frame
    void Update () {
        float deltaTime = Time.realtimeSinceStartup - (float)lastTime;
        // Includes child systems and does not restart, so it continues from the current state.
        particle.Simulate(deltaTime, true, false);
        lastTime = Time.realtimeSinceStartup;
    }
}
