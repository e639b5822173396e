using UnityEngine;

public class Enemy : MonoBehaviour
{
    public string enemyId;

    private void Start()
    {
        EnemyManager.instance.RegisterEnemy(this);
    }

    // Take the enemy out of the manager and the scene
    public void SetEnemyNotExit()
    {
        EnemyManager.instance.RemoveEnemy(this);
        Destroy(gameObject);
    }
}
