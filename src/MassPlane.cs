/*
 * Returns any object carrying a PlanetMassItem that hits this plane to its OriginPosition, then
 * makes its rigidbody kinematic with gravity off so physics stops moving it.
 */
using UnityEngine;

public class MassPlane : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}

    void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.GetComponent<PlanetMassItem>() != null)
        {
            PlanetMassItem planetItem = collision.transform.GetComponent<PlanetMassItem>();
            planetItem.MoveTo(planetItem.OriginPosition);
            collision.rigidbody.useGravity = false;
            collision.rigidbody.isKinematic = true;
        }
    }
}
