/*
 * Forwards trigger entries on this object to the assigned EnemyController's handler.
 */
using UnityEngine;

public class ZombieContactHandler : MonoBehaviour
{

    public EnemyController _controller;
    
    private void OnTriggerEnter(Collider other)
    {
        _controller.OnTriggerEnter(other);
    }
}
