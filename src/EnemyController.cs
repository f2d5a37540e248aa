using UnityEngine;

// A zombie: walks toward the player, hurts the player on contact, dies and leaves the road at zero health.
public class EnemyController : MonoBehaviour {

	public float health = 100;
	public float speed = 2;
	public bool isDead;
	[HideInInspector] public Vector3 bulletHitPoint;

	void Update(){
		if(isDead || FPSExtender.Instance.isPlayerDead){
			return;
		}
		transform.position = Vector3.MoveTowards(transform.position, FPSExtender.Instance.transform.position, speed * Time.deltaTime);
	}

	// Also handed on by the ZombieContactHandler on the zombie's contact trigger.
	public void OnTriggerEnter(Collider other){
		if(isDead || !other.CompareTag("Player")){
			return;
		}
		FPSExtender.Instance.TakeHit();
	}

	public void TakeDamage(float damage){
		if(isDead){
			return;
		}

		health -= damage;
		if(health <= 0){
			isDead = true;
			StaticClass.zombieDeathCount++;
			HUDController.Instance.UpdateZombieDeathCount();
			Destroy(gameObject);
		}
	}
}
