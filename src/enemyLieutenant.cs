/*
 * Runs one lieutenant enemy. Its hit points live in `count`, which starts at 700, drops by one for
 * each player bullet, rises by three for each healing beam, and destroys the object at zero. Below
 * half health it asks the healer to aid it, and it releases the healer again once it recovers. It
 * shares a target name with the general in both directions each frame. Once the general is gone,
 * the lieutenant stands still and sends the surviving guards at the target, and it chases the
 * target itself only when neither guard remains.
 */
using UnityEngine;

public class enemyLieutenant : MonoBehaviour {

    GameObject general;
    GameObject guardOne;
    GameObject guardTwo;
    GameObject healer;
    GameObject player;

    NavMeshAgent lieutenant;

    float generalDistance;
    float healerDistance;
    float guardOneDistance;
    float guardTwoDistance;
    float playerDistanceOne;
    float playerDistanceTwo;
    float playerDistance;


    string enemyName;

    public int count;

    void Start(){
        // Each reference is looked up once by its clone name. If an object is not present when
        // Start runs, its field stays null and every branch that checks it for null is skipped.
        general = GameObject.Find ("enemyGeneral(Clone)");
        guardOne = GameObject.Find ("enemyGuard_1(Clone)");
        guardTwo = GameObject.Find ("enemyGuard_2(Clone)");
        healer = GameObject.Find ("enemyHealer(Clone)");
        lieutenant = GetComponent<NavMeshAgent> ();
        enemyName = string.Empty;
        // The same 700 is handed to the health bar as its maximum, so one bullet drains 1/700 of
        // the bar and one heal refills 3/700, matching the changes to count.
        count = 700;
        GetComponentInChildren<enemyLieutenantHealth> ().setMaxHP (count);
    }


    void Update () {
        if (count <= 0) {
            // Destroy takes effect only after the current frame's updates, so the rest of this
            // Update still runs once on the dying lieutenant.
            lieutenant.SetDestination (this.transform.position);
            Destroy (this.gameObject);
        }
        // The limit of 350 is half of the 700 starting points. The healer is re-targeted every
        // frame while count is at or below it.
        if(count <= 350 && healer != null && lieutenant.gameObject != null){
            healer.GetComponentInChildren<enemyHealerHealing>().setAidTarget(lieutenant.gameObject, true);
        }
        // The healer is pointed back at itself with false only when it is currently aiding this
        // lieutenant, so aid requested for another unit is left alone.
        if(healer != null && healer.GetComponentInChildren<enemyHealerHealing>().getAidTarget() == lieutenant.gameObject && count > 350 && healer != null){
            healer.GetComponentInChildren<enemyHealerHealing>().setAidTarget(healer, false);
        }
        //if general gets detection from one of his units.
        if (enemyName != null && enemyName != string.Empty) {
            // A name learned locally, from a bullet or from the shooting script, is pushed to the
            // general, so the whole group shares one target.
            player = GameObject.Find (enemyName);
            if(general != null && player != null){
            general.GetComponent<enemyGeneral> ().setEnemyName(player.name);
            }
        } 
        // This runs after the push above. If the local name resolved, the general now holds that
        // same name. If it did not resolve, the general's own name overwrites the local one.
        if (general != null && general.GetComponent<enemyGeneral> ().getEnemyName () != null
            && general.GetComponent<enemyGeneral> ().getEnemyName () != string.Empty) {
            enemyName = general.GetComponent<enemyGeneral> ().getEnemyName ();
            player = GameObject.Find (enemyName);
        }
        //general is destroyed.
        if (general == null && isActiveAndEnabled) {
            // The target is re-resolved every frame, so it is null when the name is empty or the
            // named object has been destroyed.
            GameObject tempTarget = GameObject.Find (enemyName);
            lieutenant.gameObject.GetComponent<Animator> ().SetBool ("isWalking", false);
            lieutenant.SetDestination (this.transform.position);
            //pick hostile
            if (guardOne && guardOne.GetComponent<NavMeshAgent> ().isActiveAndEnabled && tempTarget != null) {
                // The player field is only set when a name resolved earlier, so this distance relies
                // on that earlier lookup having found the player.
                playerDistanceOne = Vector3.Distance (guardOne.transform.position, player.transform.position);
                guardOne.gameObject.GetComponent<Animator> ().SetBool ("isWalking", true);
                guardOne.GetComponent<NavMeshAgent> ().SetDestination (tempTarget.transform.position);
                // Within 5 units the guard turns to the player and stops by retargeting to its own
                // position. Each frame it is first set walking toward the target and then stopped
                // in the same frame. For example, at 4.2 units both happen and the stop wins.
                if (playerDistanceOne < 5) {
                    guardOne.transform.LookAt (player.transform.position);
                    guardOne.gameObject.GetComponent<Animator> ().SetBool ("isWalking", false);
                    guardOne.GetComponent<NavMeshAgent> ().SetDestination (guardOne.transform.position);
                }
            }
            if (guardTwo && guardTwo.GetComponent<NavMeshAgent> ().isActiveAndEnabled && tempTarget != null) {
                playerDistanceTwo = Vector3.Distance (guardTwo.transform.position, player.transform.position);
                guardTwo.gameObject.GetComponent<Animator> ().SetBool ("isWalking", true);
                guardTwo.GetComponent<NavMeshAgent> ().SetDestination (tempTarget.transform.position);
                if (playerDistanceTwo < 5) {
                    guardTwo.transform.LookAt (player.transform.position);
                    guardTwo.gameObject.GetComponent<Animator> ().SetBool ("isWalking", false);
                    guardTwo.GetComponent<NavMeshAgent> ().SetDestination (guardTwo.transform.position);
                }
            }
            //movement to player
            if (guardOne == null && guardTwo == null && tempTarget != null && isActiveAndEnabled) {
                playerDistance = Vector3.Distance (this.transform.position, tempTarget.transform.position);
                lieutenant.gameObject.GetComponent<Animator> ().SetBool ("isWalking", true);
                lieutenant.SetDestination (tempTarget.transform.position);
                if (playerDistance < 5) {
                    lieutenant.transform.LookAt (tempTarget.transform.position);
                    lieutenant.gameObject.GetComponent<Animator> ().SetBool ("isWalking", false);
                    lieutenant.GetComponent<NavMeshAgent> ().SetDestination (lieutenant.transform.position);
                }
            }

            // Clearing the name stops searches for a removed object. The general's name may fill
            // it again on the next frame.
            if (tempTarget == null) {
                enemyName = string.Empty;
            }
        }
    }

    void OnCollisionEnter(Collision col){
        if (col.gameObject.tag == "playerBullet") {
            // Each bullet costs exactly one point. The shooter's name carried by the bullet
            // becomes this lieutenant's target, which is then shared with the general.
            count--;
            GetComponentInChildren<enemyLieutenantHealth>().setDamageTaken();
            enemyName = col.gameObject.GetComponent<playerBulletScript>().getSourceHitName();
        }
        if (col.gameObject.tag == "healingBeam") {
            // A beam adds three points per collision, with no upper limit checked here.
            count += 3;
            GetComponentInChildren<enemyLieutenantHealth>().setHealingTaken();
        }
    }

    public void setEnemyName(string enemy){
        enemyName = enemy;
    }

    public string getEnemyName(){
        return enemyName;
    }
      
}
