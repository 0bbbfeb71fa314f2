/*
 * Wraps an NGUI UISlider's value: it resets the value to 0, adds to it with an upper clamp at 1,
 * and reads it back.
 */
using UnityEngine;

public class MarsJewelSlider : MonoBehaviour
{

    TweenPosition tpos;

	// Use this for initialization
	void Start ()
    {
	}

    public void SetSlider(GameObject target)
    {
        // The target argument is not used; the call only resets the value.
        gameObject.GetComponent<UISlider>().value = 0f;
    }

    public void AddValue(float v)
    {
        gameObject.GetComponent<UISlider>().value += v;
        // Only the top is clamped, and negative additions pass through to UISlider.
        if (gameObject.GetComponent<UISlider>().value >= 1f)
        {
            gameObject.GetComponent<UISlider>().value = 1f;
        }

    }

    public float GetValue()
    {
        return gameObject.GetComponent<UISlider>().value;
    }
	
	// Update is called once per frame
	void Update ()
    {

	}
}
