using UnityEngine;

public class EffectDestory : MonoBehaviour
{
    public float destoryTime;
    /// <summary>
    /// Destroy is called once, so the effect is taken away destoryTime seconds after it starts.
    /// </summary>
    private void Start()
    {
        Destroy(gameObject, destoryTime);
    }
    private void Update()
    {
    }

}
