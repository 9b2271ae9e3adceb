using UnityEngine;

public class EffectDestory : MonoBehaviour
{
    public float destoryTime;
    private void Start()
    {
    }
    /// <summary>
    /// Destroy is called again each frame, so the countdown keeps restarting and destoryTime must
    /// count from the final call.
    /// </summary>
    private void Update()
    {
        Object.Destroy(base.gameObject, destoryTime);
    }

}
