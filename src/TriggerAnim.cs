using UnityEngine;

/// <summary>
/// Plays its animation once when the player enters its trigger region.
/// </summary>
public class TriggerAnim : MonoBehaviour
{
    /// <summary>
    /// Set by the player entering the region.
    /// </summary>
    public bool IsTrigger;
    public Animator animator;
    public string StateName = "Play";

    bool Trigger = true;

    void Awake() {
        if (animator == null) {
            animator = GetComponent<Animator>();
        }
    }

    void LateUpdate() {
        if (IsTrigger && Trigger) {
            if (animator != null) {
                animator.Play(StateName);
            }
            Trigger = false;
        }
    }
}
