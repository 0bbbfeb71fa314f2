/*
 * Keeps this object at target's position plus the offset d every frame, and shows a face or jewel
 * texture on demand, hiding itself again after 4 or 8 seconds.
 */
using UnityEngine;
using System.Collections;

public class MarsFace : MonoBehaviour
{
    public Transform target;
    public Vector3 d;
    public Texture[] Jewel;
    public Texture[] Face;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (target)
        {
            transform.position = target.position + d;
        
        }
	}

    public void SetFace(int id)
    {
        gameObject.SetActive(true);
        GetComponent<Renderer>().material.mainTexture = Face[id];
        StartCoroutine(Hide(4f));
    }
    public void SetJewel(int id)
    {
        gameObject.SetActive(true);
        GetComponent<Renderer>().material.mainTexture = Jewel[id];
        StartCoroutine(Hide(8f));
    }

    /// <summary>
    /// Deactivating the object stops all its coroutines, so the earliest Hide to fire cancels later
    /// ones. A jewel shown at 0 s and a face shown at 6 s both vanish at 8 s.
    /// </summary>
    IEnumerator Hide(float time)
    {
        yield return new WaitForSeconds(time);
        gameObject.SetActive(false);
    }
}
