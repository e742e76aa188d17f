using UnityEngine;

/// <summary>
/// Keeps one instance per level and respawns ghouls at a random point outside the camera's
/// horizontal view, clear of enemies and objects.
/// </summary>
public class EnemyManager : MonoBehaviour
{
    public static EnemyManager Singleton { get; private set; }
    public GameObject ghoulPrefab;
    
    //Script Specific Values
    public float noSpawnRadius;

    //Specified values relvant to a player respawning in a different part of the map outside run of the camera
    public Camera playerCam;
    private Vector3 playerPos;
    [Tooltip("How much off the screen the enemy is")]
    public float playerSpawnBuffer;
    
 void Awake()
    {
      // If there is an instance and it's not this one, destroy this component, there should only be one EnemyManager per level
      if(Singleton != null && Singleton != this)
      {
         // This removes only this component, so the duplicate's GameObject stays in the scene.
         Destroy(this);
      }
      else
      {
         // There is no instance -- create this instance and save it to a static singleton property
         Singleton = this;
      }
   }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    
    /// <summary>
    /// Only "AG" triggers a respawn. Any other string does nothing.
    /// </summary>
    public void EnemyDeath(string deadEnemy)
    {
        if(deadEnemy == "AG")
        {
            respawnEnemy("AG");

        }


    }

    private void respawnEnemy(string deadEnemy)
    {
        playerPos = PlayerCharacter.Singleton.transform.position;



        if(deadEnemy == "AG")
        {
            
            // Both arrays are gathered once per respawn. Every candidate point is checked against
            // this same snapshot.
            GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
            GameObject[] objectsCombined = GameObject.FindGameObjectsWithTag("Object");

            bool validSpawnLoc = true;
            Vector3 offset;

            // Keeps drawing points until one passes every check, and gives up (spawning nothing)
            // when none has passed in 1000 draws.
            int draws = 0;
            while (true)
            {
                if (++draws > 1000) return;
                validSpawnLoc = true;
                offset = new Vector3(Random.Range(-40f, 37f), 2.898349f, Random.Range(2.131919f, 4.618576f));

                // The half width of an orthographic view is aspect * orthographicSize. With size
                // 5, aspect 1.78, camera x 0 and buffer 2, candidates with x between -10.9 and
                // 10.9 are rejected. Only x is tested.
                float xPlayerMin = playerCam.transform.position.x - playerCam.aspect * playerCam.orthographicSize - playerSpawnBuffer;
                float xPlayerMax = playerCam.transform.position.x + playerCam.aspect * playerCam.orthographicSize + playerSpawnBuffer;

                if (offset.x > xPlayerMin && offset.x < xPlayerMax) continue;

                foreach (GameObject enemy in enemies)
                {
                    float checkDistance = Vector3.Distance(enemy.transform.position, offset);

                    // The comparison is strict, so a point exactly noSpawnRadius away is accepted.
                    if (checkDistance < noSpawnRadius)
                    {
                        validSpawnLoc = false;
                        break;
                    }

                }

                foreach (GameObject obj in objectsCombined)
                {
                    float checkDistance = Vector3.Distance(obj.transform.position, offset);

                    if (checkDistance < noSpawnRadius)
                    {
                        validSpawnLoc = false;
                        break;
                    }
                }


                if (validSpawnLoc) break;
            }

            // offset is used directly as the world position.
            Instantiate(ghoulPrefab, offset, Quaternion.identity);


        }
    }

}
