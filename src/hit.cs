/*
 * When the player touches this trigger, activates the parent's explosion child and destroys the
 * whole parent object 0.3 seconds later through a coroutine on this component.
 */
using UnityEngine;
using System.Collections;

public class hit : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            transform.parent.FindChild("explosion").gameObject.SetActiveRecursively(true);
            StartCoroutine("DestroyBucket");
        }
    }

    IEnumerator DestroyBucket()
    {
        yield return new WaitForSeconds(0.3f);
        Destroy(transform.parent.gameObject);
    }
}
