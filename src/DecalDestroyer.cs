/*
 * Destroys this object once lifeTime seconds have passed after Start.
 */
using UnityEngine;

public class DecalDestroyer : MonoBehaviour {

    public float lifeTime = 5;
    System.Collections.IEnumerator Start()
    {
        yield return new WaitForSeconds(lifeTime);
        Destroy(gameObject);
    }

}
