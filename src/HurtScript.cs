using UnityEngine;

// On a zombie's collider tagged "Enemy": passes a shot's damage to its zombie.
public class HurtScript : MonoBehaviour {

	public EnemyController enemyController;

	public void Hurt(float damage){
		enemyController.TakeDamage(damage);
	}
}
