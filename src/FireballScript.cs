/*
 * Moves a physics projectile that returns to a fixed local spawn point and is launched again when
 * its lifespan runs out or its hit points reach zero. A value of -1 turns off either limit.
 */
using UnityEngine;

public class FireballScript : MonoBehaviour{

    public Vector2 initialForce;
    private float timeElapsed;
    public float lifespan;

    public float hp;
    private float hpIni;

    void OnEnable(){
        rigidbody2D.AddForce(initialForce);
        // hp is read again at each enable, so the value at enable time is what respawn restores.
        hpIni = hp;
    }

    void Update(){
        if (lifespan != -1){
            timeElapsed += Time.deltaTime;

            if (timeElapsed > lifespan){
                respawn();
            }
        }

    }

    void OnCollisionEnter2D(Collision2D collision){

        // Collisions with objects tagged SpawnedPlatform cost no hit points. For example, with hp
        // 3 the third other collision triggers a respawn.
        if (!collision.gameObject.CompareTag("SpawnedPlatform") && hpIni != -1){
            hp--;

            if (hp == 0){
                respawn();
            }
        }
    }

    void respawn()
    {

        rigidbody2D.isKinematic = true;

        // The position is local, so the spawn point moves with the parent.
        transform.localPosition = new Vector3(-1.5f, -0.3f, transform.localPosition.z);

        rigidbody2D.isKinematic = false;

        rigidbody2D.AddForce(initialForce);

        timeElapsed = 0;

        hp = hpIni;
    }


}
