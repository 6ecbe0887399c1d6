/*
 * Spins the object 40 degrees per second about its local up axis.
 */
using UnityEngine;

public class VVRotateSelf : MonoBehaviour 
{
	void Update ()
    {
        transform.Rotate(40 * Vector3.up * Time.deltaTime);
	}
}
