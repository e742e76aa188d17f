using UnityEngine;

/// <summary>
/// Scatters three of each herb at scene start, each kept at least noSpawnRadius away from every
/// tagged plant and item.
/// </summary>
public class PlantManager : MonoBehaviour
{
    public GameObject sage;
    public GameObject mistletoe;
    public GameObject swamplily;
    public GameObject wolfsbane;
    public float noSpawnRadius; // So plants don't basically spawn on top of each other
    public static PlantManager Singleton { get; private set; }

    private void Awake()
    {
        if (Singleton != null && Singleton != this)
        {
            // Only the extra component is removed; its GameObject remains.
            Destroy(this);
            return;
        }

        Singleton = this;
    }
    void Start()
    {
        SpawnPlants();
    }

    void SpawnPlants()
    {
        //populate the array with the spawnables
        GameObject[] prefabArray = new GameObject[] { sage, mistletoe, swamplily, wolfsbane };

        for (int i = 0; i < prefabArray.Length; i++) //for each prefab
        {
            for (int j = 0; j < 3; j++) //spawns each type of plant 3 times
            {
                // Scene lookups run again for each plant, so herbs spawned on earlier passes count
                // as obstacles. This only works if the herb prefabs carry the Plant tag.
                GameObject[] plants = GameObject.FindGameObjectsWithTag("Plant");//gets every plant in the scene
                GameObject[] items = GameObject.FindGameObjectsWithTag("Object");//gets every item in the scene

                Vector3 spawnPosition;
                bool isValidSpawn; 

                // Retries with no limit. If noSpawnRadius is too large for the strip of x from -40
                // to 37 and z from about 2.13 to 4.62 to fit 12 plants, Start never returns and
                // the game hangs.
                do
                {
                    isValidSpawn = true;

                    //generate new spawn position every loop
                    if (prefabArray[i] == mistletoe) //if mistletoe, different spawn area
                    {
                        // Mistletoe is held to the back edge of the strip, z 4.618576, while the
                        // other herbs use the whole z range.
                        spawnPosition = new Vector3(Random.Range(-40f, 37f), 2.395f, 4.618576f);
                    }
                    else
                    {
                        spawnPosition = new Vector3(Random.Range(-40f, 37f), 2.395f, Random.Range(2.131919f, 4.618576f));
                    }

                    //check if it will spawn too close to any plants
                    foreach (GameObject plant in plants)
                    {
                        if (Vector3.Distance(plant.transform.position, spawnPosition) < noSpawnRadius)
                        {
                            isValidSpawn = false; //too close, try again
                            break;
                        }
                    }

                    //check if it will spawn too close to any items
                    foreach (GameObject item in items)
                    {
                        if (Vector3.Distance(item.transform.position, spawnPosition) < noSpawnRadius)
                        {
                            isValidSpawn = false; //too close, try again
                            break;
                        }
                    }

                } while (!isValidSpawn); //while its an invalid spawn, keep trying

                //spawn at a valid spawn location
                Instantiate(prefabArray[i], spawnPosition, Quaternion.identity);
            }
        }
    }
}
