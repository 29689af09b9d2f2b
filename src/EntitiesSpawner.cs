/*
 * Spawns the prefab every spawnTimer seconds, first after one interval, at a whole-number x from
 * -8 to 7 and 3 units above the spawner.
 */
using UnityEngine;

public class EntitiesSpawner : MonoBehaviour
{
    [SerializeField] GameObject prefab;
    [SerializeField] float spawnTimer = 2f;

    private void Start()
    {
        InvokeRepeating("Spawner", spawnTimer, spawnTimer);
    }

    void Update()
    {
        
    }

    void Spawner()
    {
        Instantiate(prefab, new Vector3(Random.Range(-8,8), transform.position.y + 3f), Quaternion.identity);
    }
}
