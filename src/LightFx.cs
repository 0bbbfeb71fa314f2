/*
 * Cycles the particle start color through the color array, one entry every 2 s, wrapping at the
 * end. Playback starts from the last entry equal to StartColor, or from index 0 if none matches.
 */
using UnityEngine;
/// <summary>
/// 每隔两秒循环切换粒子颜色
/// </summary>
public class LightFx : MonoBehaviour
{
    ParticleSystem particle;
    public Color [] color;
    int n;
    float time;
    public Color StartColor;
    void Awake()
    {
        particle = gameObject.GetComponent<ParticleSystem>();
        particle.startColor = StartColor;
        for (int i = 0; i < color.Length; i++)
        {
            if (color[i]==StartColor)
            {
                n = i;
            }
        }
    }
    void Update()
    {
        time += Time.deltaTime;

        if (time > 2f)
        {
            n=n+1;
            if (n==color.Length)
            {
                n = 0;
            }
            particle.startColor = color[n];
            time = 0;
        }
    }
}
