/*
 * Records which enemies of the scene are still present, for the save system. Every Enemy found
 * when the manager is enabled goes into enemyIds. currentEnemies and currentEnemyIds hold only
 * those registered through RegisterEnemy and not yet removed. SaveData marks registered ids true
 * and every other found id false, and LoadData calls SetEnemyNotExit on enemies saved as false.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

public class EnemyManager : MonoBehaviour, ISaveManager
{
    public static EnemyManager instance;

    public List<Enemy> currentEnemies;
    public List<Enemy> enemies;

    public List<string> currentEnemyIds;
    public List<string> enemyIds;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(instance.gameObject);
            instance = this;
        }
    }

    private void OnEnable()
    {
        enemies = FindObjectsOfType<Enemy>().ToList();
        // Register all enemies in the scene to the manager

        foreach (Enemy enemy in enemies)
        {
            enemyIds.Add(enemy.enemyId);
        }
    }

    public void RegisterEnemy(Enemy enemy)
    {
        // Ignores repeats, so each enemy and its id are listed once.
        if (!currentEnemies.Contains(enemy))
        {
            currentEnemies.Add(enemy);
            currentEnemyIds.Add(enemy.enemyId);
        }
    }

    public void RemoveEnemy(Enemy enemy)
    {
        if (currentEnemies.Contains(enemy))
        {
            currentEnemies.Remove(enemy);
            currentEnemyIds.Remove(enemy.enemyId);
        }
    }


    public void LoadData(GameData _data)
    {
        List<Enemy> enemies = FindObjectsOfType<Enemy>().ToList();

        foreach (Enemy enemy in enemies)
        {
            foreach (KeyValuePair<string, bool> pair in _data.enemies)
            {
                // Only a saved false acts. Ids saved true, or with no saved entry, leave the enemy
                // unchanged.
                if (enemy.enemyId == pair.Key && pair.Value == false) enemy.SetEnemyNotExit();
            }
        }
    }

    public void SaveData(ref GameData _data)
    {
        // Except yields ids found in the scene but no longer registered, and it also drops
        // duplicate ids. Example: enemyIds {a, b, c} and currentEnemyIds {a, c} give {b}, which is
        // saved as false.
        List<string> recordedEnemy = enemyIds.Except(currentEnemyIds).ToList();

        foreach (string enemyId in currentEnemyIds)
        {
            if (!_data.enemies.ContainsKey(enemyId)) _data.enemies.Add(enemyId, true);
            else _data.enemies[enemyId] = true;
        }

        foreach (string enemyId in recordedEnemy)
        {
            if (!_data.enemies.ContainsKey(enemyId)) _data.enemies.Add(enemyId, false);
            else _data.enemies[enemyId] = false;
        }
    }
}
