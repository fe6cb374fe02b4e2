/*
 * Clones the assigned bullet at this object's position and sets its velocity to bulletVelocity.
 */
using UnityEngine;

public class Shooter : MonoBehaviour {

	public Bullet bullet;

	public Vector2 bulletVelocity;

	public void SpawnBullet(){
		Bullet shot = Instantiate(bullet, transform.position, Quaternion.identity);
		shot.GetComponent<Rigidbody2D>().velocity = bulletVelocity;
	}
}
