/*
 * A projectile that costs a life and destroys itself on hitting the object named Motu; on any
 * other hit it destroys itself unless that object has a Shooter.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

	LifeNumber life;

	// Use this for initialization
	void Start () {
		life = FindObjectOfType<LifeNumber>();
	}
	
	void OnCollisionEnter2D(Collision2D collision) {
		if(collision.gameObject.name == "Motu"){
			life.ReduceLife();
			Destroy(gameObject);
		}
		else{
			if(!collision.gameObject.GetComponent<Shooter>()){
				Destroy(gameObject);
			}
		}
	}
	
	void OnTriggerEnter2D(Collider2D trigger) {
		if(trigger.gameObject.name == "Shooter"){
		}
	}
}
