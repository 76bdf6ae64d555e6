/*
 * Handles a player bullet's collisions by tag. An enemy hit plays a red burst and a wall hit plays
 * a black one, and each turns the halo off and destroys the bullet after 0.1 s. It also stores the
 * shooter's name for the enemy to read.
 */
using UnityEngine;

public class playerBulletScript : MonoBehaviour {

    ParticleSystem myParticle;
    string sourceHit;
    Behaviour halo;

    void Start () {
        // The halo is fetched by its string name and cast to Behaviour, because Unity exposes no
        // Halo class to scripts.
        halo = (Behaviour) gameObject.GetComponent("Halo");
        myParticle = GetComponent<ParticleSystem>();
    }

    void OnCollisionEnter(Collision col){
        if (col.gameObject.tag == "enemy"){
            myParticle.startColor = Color.red;
            myParticle.Play();
            halo.enabled = (false);
            // The particle system lives on this same object, so the burst is visible for only 0.1
            // s before it is destroyed.
            Destroy(gameObject, 0.1f);
        }
        if (col.gameObject.tag == "wall")
        {
            myParticle.startColor = Color.black;
            myParticle.Play();
            halo.enabled = (false);
            Destroy(gameObject, 0.1f);
        }
        // A hit on either player only puts the light out; no burst plays.
        if(col.gameObject.tag == "Player"){
            halo.enabled = (false);
            Destroy(gameObject, 0.1f);
        }
    }  
    //stores playername who fired the shot
    public void setSourceHitName(string name){
        sourceHit = name;
    }

    /// <summary>
    /// enemyLieutenant reads this on impact to learn which player shot it.
    /// </summary>
    public string getSourceHitName(){
        return sourceHit;
    }   
}
