/*
 * Drives a mini gun that fires only on frames when its fire flag has just been set. Each
 * LateUpdate casts a line from startPosition to the first child. While firing, every hit spawns a
 * short-lived effect, Criminal-tagged hits take damage, and frames that hit something tagged
 * Traffic are counted until the tenth ends the game through the parent player handler. The same
 * frame switches on tracer emission, audio and the muzzle renderer, starts a single repeating
 * shell spawner, and then clears the flag, so fireButton_State(true) must be called before each
 * LateUpdate to keep firing. AutoAimPressed separately turns robotObject toward the nearest
 * collider on layer 13 unless its line of sight is blocked.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MiniGunScript : MonoBehaviour
{
    /// <summary>
    /// Filled by the Linecast in LateUpdate and read only within that same frame.
    /// </summary>
    private RaycastHit hit;

    /// <summary>
    /// The MeshRenderer on its first child is shown while firing and hidden otherwise;
    /// fireBarrel_Rotation spins this object.
    /// </summary>
    public GameObject miniGun_FrontSideRotator;
    /// <summary>
    /// emptyshells is the prefab cloned by spawnEmptyBullets; bulletTracer must carry a
    /// ParticleSystem, which Start looks up.
    /// </summary>
    public GameObject emptyShellSpawn_location, emptyshells, bulletTracer;
    /// <summary>
    /// Shell spawn point used in place of emptyShellSpawn_location when gunOne is false.
    /// </summary>
    public GameObject emptyShellSpawn_locationForGun2;

    /// <summary>
    /// Effect prefab cloned at each hit point and destroyed one second later.
    /// </summary>
    public GameObject fireParticle;
    public float customFire_delay, barrelRotationSpeed;

    /// <summary>
    /// After each LateUpdate, stopping is the opposite of firing; firing gates every shell spawn.
    /// </summary>
    public bool firing = false, stopping = false;

    private ParticleSystem bulletTracerParticles;

    /// <summary>
    /// Fire request flag, set by fireButton_State and cleared by LateUpdate in the frame that acts
    /// on it.
    /// </summary>
    public bool gunStartFiring = false;

    /// <summary>
    /// Set on the first firing frame and cleared on any frame without firing, so each burst starts
    /// the shell coroutine once.
    /// </summary>
    private bool once = false;

    /// <summary>
    /// Start of the hit line; its far end is this object's first child.
    /// </summary>
    public Transform startPosition;
    public GameObject greenCrossHair, redCrossHair;
    /// <summary>
    /// Selects which of the two shell spawn points this gun uses.
    /// </summary>
    public bool gunOne;
    Color temp;
    bool isTargetLocked = false;

    bool onceAgain;

    Transform newTarget;
    public Transform ParentTransform;

    /// <summary>
    /// AutoAimPressed uses this value three ways: as the search sphere radius, as the starting
    /// nearest-distance bound, and as the length of the sight ray.
    /// </summary>
    public float radius;

    /// <summary>
    /// Sight-check hits from the latest AutoAimPressed, sorted nearest first.
    /// </summary>
    private RaycastHit[] hits;
    /// <summary>
    /// Centre of the target search, and the transform turned to face the chosen target.
    /// </summary>
    public Transform robotObject;
    /// <summary>
    /// Raises the sight-check ray origin by this many world units on y.
    /// </summary>
    public int yOffsetForRaycast;

    public float DetectorLength = 20000f;
    /// <summary>
    /// Layers the sight ray can hit, kept separate from layerMask, which chooses the candidates.
    /// </summary>
    public LayerMask searchLayer;

    public string enemy_name;
    public GameObject current_enemy_object;
    public float damage;
    public fireHandler fireHandleScript;
    /// <summary>
    /// Counts LateUpdate frames whose line hits a Traffic-tagged object while firing; it is never
    /// reset in this class.
    /// </summary>
    public int count = 0;

    /// <summary>
    /// Only bit 13 is set (value 8192), so the target search sees colliders on layer 13 alone.
    /// </summary>
    int layerMask = 1 << 13;

    /// <summary>
    /// Aim direction saved by the latest AutoAimPressed call that found a candidate.
    /// </summary>
    Vector3 lastAimDirection = new Vector3(0, 0, 0);
    /// <summary>
    /// Caches the tracer ParticleSystem, which LateUpdate uses every frame, so bulletTracer must
    /// have one.
    /// </summary>
    private void Start()
    {
        bulletTracerParticles = bulletTracer.GetComponent<ParticleSystem>();

    }

    IEnumerator scanTarget()
    {
        yield return new WaitForSeconds(0.5f);
        onceAgain = false;
        isTargetLocked = true;
    }

    /// <summary>
    /// Runs after every Update, so a fire flag set in Update is seen here in the same frame before
    /// it is cleared.
    /// </summary>
    private void LateUpdate()
    {

        // Linecast reports the first collider between startPosition and the first child, but hits
        // are acted on only while the fire flag is set.
        if (Physics.Linecast(startPosition.position, transform.GetChild(0).position, out hit))
        {
            if (gunStartFiring == true)
            {
                if (hit.transform.CompareTag("Traffic"))
                {
                    count++;
                    // The test is equality, so with count going 8, 9, 10, 11 the game over call
                    // happens only once, at 10.
                    if (count == 10)
                    {
                        // HR_PlayerHandler must be on this object or a parent, or this call
                        // throws.
                        GetComponentInParent<HR_PlayerHandler>().OnGameOver(1);
                    }

                }
                if (hit.transform.CompareTag("Criminal"))
                {
                    // The hit object itself must carry a fireHandler.
                    ApplyDamage(hit.transform.gameObject);
                    spawnParticle(hit.transform, hit.point);
                }
                // This runs for every hit, so a Criminal hit produces two effects, one here and
                // one just above.
                spawnParticle(hit.transform, hit.point);
            }


        }
        // Draws the hit line in the Scene view every frame, whether or not the gun is firing.
        Debug.DrawLine(startPosition.position, transform.GetChild(0).position, Color.red);

        #region firing an empty shell GameObject
        // A firing frame; the else branch undoes all of this on the first frame when the flag is
        // not set again.
        if (gunStartFiring == true)
        {

            firing = true;
            stopping = false;
            if (!once)
            {
                once = true;
                // The once flag keeps a single shell-spawning loop alive however many frames
                // firing stays on; a loop still waiting from an earlier burst is stopped first.
                StopCoroutine("spawnEmptyBullets");
                StartCoroutine("spawnEmptyBullets");

            }




            // EmissionModule is a struct that refers to the system, so setting enabled on this
            // local copy still changes the tracer.
            ParticleSystem.EmissionModule em = bulletTracerParticles.emission;
            em.enabled = true;
            // Audio is optional, and Play is called only when the source is silent, so holding
            // fire does not restart the sound every frame.
            if (GetComponent<AudioSource>())
            {
                if (!GetComponent<AudioSource>().isPlaying)
                    GetComponent<AudioSource>().Play();
            }

            miniGun_FrontSideRotator.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = true;
            // Cleared here, so firing ends on the next frame unless fireButton_State(true) is
            // called again before then.
            gunStartFiring = false;
        }
        else if (gunStartFiring == false)
        {
            // Every non-firing frame resets the shell loop guard and turns off audio, the muzzle
            // renderer and tracer emission.
            newTarget = null;
            once = false;
            firing = false;
            stopping = true;

            if (GetComponent<AudioSource>())
            {
                GetComponent<AudioSource>().Stop();
            }


            miniGun_FrontSideRotator.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
            ParticleSystem.EmissionModule em = bulletTracerParticles.emission;
            em.enabled = false;

        }
        #endregion

    }

    #region spawning EmptyShells separate of the gun while firing
    /// <summary>
    /// Waits 0.1 s, spawns one shell if firing is still true, then starts a new copy of itself,
    /// giving about 10 shells a second until the first check that finds firing false.
    /// </summary>
    IEnumerator spawnEmptyBullets()
    {
        yield return new WaitForSeconds(0.1f);
        if (firing)
        {
            if (gunOne)
                Instantiate(emptyshells, emptyShellSpawn_location.transform.position, emptyShellSpawn_location.transform.rotation);
            else
                Instantiate(emptyshells, emptyShellSpawn_locationForGun2.transform.position, emptyShellSpawn_locationForGun2.transform.rotation);
            // Each link is a new coroutine, so the chain has only one pending wait at a time.
            StartCoroutine("spawnEmptyBullets");
        }

    }
    #endregion

    #region fireButtonState
    /// <summary>
    /// Calling with false clears a request made earlier in the same frame before LateUpdate can see
    /// it.
    /// </summary>
    public void fireButton_State(bool pressed)
    {
        if (pressed == true)
        {
            gunStartFiring = true;
        }
        else
        {
            gunStartFiring = false;

        }

    }
    #endregion


    #region Damaging enemy and barrel rotation
    /// <summary>
    /// Damage lands only while the fire flag is still set, which holds inside LateUpdate's hit
    /// branch; a missing fireHandler makes the call throw.
    /// </summary>
    void ApplyDamage(GameObject enemyObject)
    {
        if (gunStartFiring)
        {
            enemyObject.GetComponent<fireHandler>().FireGotHit();
        }
    }

    /// <summary>
    /// Rotates the rotator by angles read from its current rotation, adding Time.deltaTime times
    /// barrelRotationSpeed to the z angle.
    /// </summary>
    void fireBarrel_Rotation()
    {
        miniGun_FrontSideRotator.transform.Rotate(miniGun_FrontSideRotator.transform.rotation.x, miniGun_FrontSideRotator.transform.rotation.y, miniGun_FrontSideRotator.transform.rotation.z + Time.deltaTime * barrelRotationSpeed);
    }
    #endregion



    #region spawned particles explosion
    /// <summary>
    /// Effects are not pooled: each hit frame creates a new one and schedules its destruction one
    /// second later.
    /// </summary>
    void spawnParticle(Transform hitObject, Vector3 pos)
    {
        GameObject effect = Instantiate(fireParticle, pos, hitObject.rotation);

        Destroy(effect, 1);
    }
    #endregion


    #region Finding the object nearby
    public void AutoAimPressed()
    {

        // Candidates are all colliders on layer 13 that touch or lie inside the sphere of the
        // given radius around robotObject.
        Collider[] collidersInRange = Physics.OverlapSphere(robotObject.position, radius, layerMask);



        if (collidersInRange.Length != 0)
        {

            // loop over closest colliders to determine which one is closest
            int index = 0;

            // The bound starts at radius squared. For example, with radius 10 it is 100;
            // candidates at 150 and 64 pick the one at 64, and if every centre is beyond 100,
            // index stays 0.
            float smallestSqrDist = radius * radius;
            for (int i = 0; i < collidersInRange.Length; i++)
            {
                Vector3 vectorBetweenObjectAndRobot = collidersInRange[i].transform.position - robotObject.position;
                // Squared distances skip the square root yet keep the same order.
                float sqrDist = vectorBetweenObjectAndRobot.sqrMagnitude;
                if (sqrDist < smallestSqrDist)
                {
                    smallestSqrDist = sqrDist;

                    index = i;
                }

            }

            // Direction and ray origin use world positions, as the ray is cast in world space.
            Vector3 relativePos = collidersInRange[index].transform.position - transform.position;

            // RaycastAll returns hits in no set order, so sorting by distance makes hits[0] the
            // nearest one along the ray, which starts yOffsetForRaycast above this object.
            hits = Physics.RaycastAll(new Vector3(transform.position.x, transform.position.y + yOffsetForRaycast, transform.position.z), relativePos, radius, searchLayer).OrderBy(h => h.distance).ToArray();
            // Saved even when the sight turns out to be blocked.
            lastAimDirection = relativePos;
            // Sight counts as blocked only when the nearest hit is on layer 0 and not tagged
            // Player; a nearest hit on any other layer counts as clear.
            if (hits.Length >= 1 && hits[0].collider.gameObject.layer == 0 && !hits[0].collider.gameObject.CompareTag("Player"))
            {
                Debug.Log("Sight is blocked");
            }
            else
            {
                // Points robotObject's forward axis at the target's centre, including any height
                // difference.
                robotObject.LookAt(collidersInRange[index].transform.position);
            }
        }
        else
            Debug.Log("Enemy not in range");

        collidersInRange = null;
    }
    #endregion
}
