/*
 * Gives each spawned shell a random forward push when it wakes, then destroys it half a second
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShellRemover_Handler : MonoBehaviour
{
    private void Awake()
    {
        // The integer overload of Random.Range excludes its maximum, so the force is between 40
        // and 69.
        GetComponent<Rigidbody>().AddForce(transform.forward * Random.Range(40, 70));

        StartCoroutine(delayed_ObjectPool_Destroyer());
    }

    IEnumerator delayed_ObjectPool_Destroyer()
    {
        yield return new WaitForSeconds(0.5f);

        Destroy(this.gameObject);
    }
}
