/*
 * Moves the player to the opposite side when a bound reports contact, then replaces the enemies.
 * playerPositionLoop picks the teleport point from the bound flags, destroys every object tagged
 * Enemy and spawns new ghouls. playerLoopingStart makes the player invincible. playerLoopingEnd
 * restores the normal state and clears both bound flags, so the flags stay set between a contact
 * and that call.
 */
using UnityEngine;

public class WorldLoopFade : MonoBehaviour
{
    public GameObject leftBound;
    public GameObject rightBound;

    public GameObject leftTeleportPoint;
    public GameObject rightTeleportPoint;

    [Tooltip("Set as -1 for default spawning (30% 2 enemy, 70% 3 enemies)")]
    public int respawnEnemiesNum;
    public float playerNoEnemySpawnRadius;

    public float enemyNoEnemySpawnRadius;

    public GameObject ghoulPrefab;

    private void playerPositionLoop()
    {
        // The left bound is checked first, so if both flags are set the player goes to the right
        // teleport point.
        if (leftBound.GetComponent<WorldLooper>().boundTriggered)
        {
            PlayerCharacter.Singleton.transform.position = rightTeleportPoint.transform.position;
        } 
        else if (rightBound.GetComponent<WorldLooper>().boundTriggered)
        {
            PlayerCharacter.Singleton.transform.position = leftTeleportPoint.transform.position;
        } 

        // Destroy takes effect at the end of the frame, so the tag search in respawnEnemies still
        // finds the enemies removed here.
        deleteEnemies();
        //enemy spawning between 2 and 3 spawns
        if (respawnEnemiesNum == -1)
        {
            // Random.Range with ints leaves out the maximum. Values 0 to 2 are 3 of the 10
            // outcomes and give two enemies. The rest give three.
            if (Random.Range(0, 10) < 3)
            {
                respawnEnemies();
                respawnEnemies();
            }
            else
            {
                respawnEnemies();
                respawnEnemies();
                respawnEnemies();
            }
        } 

        // A positive count adds that many ghouls. Zero, -1 or any other negative value runs no
        // iterations here.
        for (int i = 0; i < respawnEnemiesNum; i++)
        {
            respawnEnemies();
        }
        
    }

    private void playerLoopingStart()
    {
        PlayerCharacter.Singleton.currentCondition = HunterStates.invincible;
    }

    private void playerLoopingEnd()
    {
        PlayerCharacter.Singleton.currentCondition = HunterStates.normal;
        // Clearing both flags lets the next bound contact start a new loop.
        resetBounds();
    }

    private void resetBounds()
    {
        leftBound.GetComponent<WorldLooper>().boundTriggered = false;
        rightBound.GetComponent<WorldLooper>().boundTriggered = false;
    }

    private void deleteEnemies()
    {
        GameObject[] enemyList = GameObject.FindGameObjectsWithTag("Enemy");

        foreach (GameObject enemy in enemyList)
        {
            Destroy(enemy);

            Debug.Log("deleted enemies");
        }

    }

    private void respawnEnemies()
    {
        GameObject[] currentEnemies = GameObject.FindGameObjectsWithTag("Enemy");

        Vector3 randomPosition;

        // Rerolls until the point lies at least playerNoEnemySpawnRadius from the player. The
        // radius must leave some point of the spawn box far enough away, or this loop never ends.
        do
        {
            float randomX = Random.Range(-42.19513f, 43.22602f);

            randomPosition = new Vector3(randomX, 2.898349f, Random.Range(2.131919f, 4.618576f));

        } while (Vector3.Distance(PlayerCharacter.Singleton.transform.position, randomPosition) < playerNoEnemySpawnRadius);

        foreach (GameObject obj in currentEnemies)
        {
            float distance = Vector3.Distance(obj.transform.position, randomPosition);
        }

        Debug.Log("created enemy");

        //instantiate ghoul
        Instantiate(ghoulPrefab, randomPosition, Quaternion.identity);

    }


} 
