using UnityEngine;
using DG.Tweening;

public class TipClick : MonoBehaviour
{
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// Needs a collider on this object; each tap logs one event.
    /// </summary>
    void OnMouseDown()
    {
        BabySystem.EventCount("拟人水星-平衡桶-点击操作提示");
    }
}
