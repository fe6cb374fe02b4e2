/*
 * Has no behaviour of its own; LifeNumber.ReduceLife instantiates it as the death effect.
 */
using UnityEngine;

public class Explode : MonoBehaviour {

	void Start () {
	}
	
	void Update () {
	
	}
}
