/*
 * Sets Isqiaoji true when a collider tagged "CZ" enters this trigger; nothing here resets it.
 */
using UnityEngine;
/// <summary>
/// 巧记衣柜上面的门测试的是角随着物体运动方向一起转动的
/// </summary>
public class qiaojijianceban : MonoBehaviour
{
    public static qiaojijianceban instance;
    public bool Isqiaoji = false;
    void Start()
    {
        instance = this;
    }
    void Update()
    {
        
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.tag.CompareTo("CZ")==0)
        {
            Isqiaoji = true;
        }
    }
}
