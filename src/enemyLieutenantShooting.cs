/*
 * Fires the lieutenant's gun while its body's NavMeshAgent is enabled. A forward ray that hits a
 * Player turns the lieutenant toward it and reports the player's name to enemyLieutenant. Within
 * 15 units it plays a sound, uses the light's range as a pulse timer, and spawns bullets that
 * carry the lieutenant's name. Beyond 15 units the sound stops and the pulse resets.
 */
using UnityEngine;

public class enemyLieutenantShooting : MonoBehaviour {

    Light myLight;
    public GameObject bulletPrefab;
    public Transform bulletPos;
    GameObject enemyLieutenant;


    // Use this for initialization
    void Start () {
        // The first Animator up the hierarchy is taken as the lieutenant's body. Its agent gates
        // shooting, and its name is stamped on each bullet.
        enemyLieutenant = GetComponentInParent<Animator> ().gameObject;
        myLight = GetComponent<Light>();
        myLight.enabled = false;
    }

    // Update is called once per frame
    void Update () {
        if (enemyLieutenant.GetComponent<NavMeshAgent>().isActiveAndEnabled) {
            shootAI ();
        }
    }

    //enemy AI shooting
    void shootAI(){
        RaycastHit hit;
        float distance;
        // The raycast has no length limit, so the scale of 12 only matters for the bullet's push:
        // 12 × 150 gives a force of 1800 along forward.
        Vector3 forward = transform.TransformDirection(Vector3.forward) * 12f;
        AudioSource audio = GetComponentInParent<AudioSource>();
        if (Physics.Raycast (transform.position, forward, out hit) &&
            hit.collider.gameObject.tag == "Player") {
            enemyLieutenant.transform.LookAt (hit.transform.position);
            enemyLieutenant.GetComponentInParent<enemyLieutenant>().setEnemyName(hit.collider.gameObject.name);
            distance = hit.distance;
            if (distance <= 15f) {
                if(!audio.isPlaying){
                    audio.volume = 1f;
                    audio.Play ();
                }
                myLight.enabled = true;
                // The range eases toward 0.35 and snaps to 0.1 whenever it passes 0.29, so shots
                // come in bursts. For example, at 0.02 s per frame it goes from 0.1 to 0.12
                // (fires) and keeps rising past 0.2 (no fire). Once above 0.29 it resets to 0.1
                // and fires again.
                myLight.range = Mathf.Lerp (myLight.range, 0.35f, 4f * Time.deltaTime);
                if (myLight.range > 0.29f) {
                    myLight.range = 0.1f;
                }
                //fire bullet if lerp brings light low enough.
                if (myLight.range == 0.1f || myLight.range <= 0.2f) {
                    GameObject clone = Instantiate (bulletPrefab,
                        bulletPos.transform.position, bulletPos.transform.rotation) as GameObject;
                    clone.GetComponent<enemyBullet> ().setHitName (enemyLieutenant.name);
                    Rigidbody cloneRB = clone.GetComponent<Rigidbody> ();
                    cloneRB.AddForce (forward * 150f);
                    // Every bullet is removed after half a second, whether or not it hit anything.
                    Destroy (clone, 0.5f);
                }
            } 
            //reset light if not
            if (distance > 15f) {
                if(audio.isPlaying){
                    audio.Stop();
                }
                myLight.range = 0f;
            }
        }
    }
}
