/*
 * Sets a flag when the player enters this trigger and fires the "loopFade" animator trigger on the
 * linked fade object. The flag stays set until another script clears it.
 */
using UnityEngine;

public class WorldLooper : MonoBehaviour
{
    public GameObject loopFade;

    public bool boundTriggered;

    void OnTriggerEnter(Collider other)
    {

        if (other.tag == "Player")
        {
            boundTriggered = true;

            //fade animation
            loopFade.GetComponent<Animator>().SetTrigger("loopFade");
        }
    }

}
