//引用命名空间
using UnityEngine;
using System;

[Serializable]
public class WaveAnimator : MonoBehaviour
{
    public WaveAnimator()
    {
    }

    public virtual void Start()
    {}

    public virtual void Update()
    {
        // The w component of this vector acts as wind strength.
        var waveAndDistance = GetComponent<Renderer>().material.GetVector("_WaveAndDistance");
        var windStrength = waveAndDistance.w;
        // x rises and y falls by a random step, at most 0.1 times strength per second.
        waveAndDistance.x += Time.deltaTime * 0.1f * windStrength * UnityEngine.Random.value;
        waveAndDistance.y -= Time.deltaTime * 0.1f * windStrength * UnityEngine.Random.value;
        // Vector4 is a value type, so the edits apply only after writing it back.
        GetComponent<Renderer>().material.SetVector("_WaveAndDistance", waveAndDistance);
    }
}
