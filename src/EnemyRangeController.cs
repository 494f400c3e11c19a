/*
 * Holds a ranged enemy's life, damage flashes and shooting, with separate paths for robots and for
 * animated enemies. The child EnemyRangeAttack starts each attack. endAtk or endAtkRobot then
 * hands control back to it after 0.2 s, which keeps the loop going. Shots spawn only after canAtk
 * turns on, 8.5 s after start. The object is destroyed in the first Update where life is at or
 * below zero.
 */
using UnityEngine;
using System.Collections;

public class EnemyRangeController : MonoBehaviour {

    //--------- COM / GO ---------//
    public GameObject enemyHead;
    public GameObject enemyBody;
    public GameObject weapon;
    public GameObject pivotWeapon;
    public GameObject bullet;
    public GameObject particleShot;
    public GameObject particleDeath;
    public GameObject particleDmg;
    private Animator anim;
    public GameObject player;
    //-------- FIM COM / GO ------//

    //------- BOOL ------//
    public bool isRobot;
    /// <summary>
    /// Stays false until Start finishes its waits. Until then, attack calls still run their end
    /// step and keep the loop alive without shooting.
    /// </summary>
    private bool canAtk;
    //----- FIM BOOL ----//
    //--------- INT ---------//
    public int life = 100;
    public int robotReceiveDmg = 10;
    public int receiveDmgMelee = 10;
    //------- FIM INT -------//
    enum EnemyState {
        idle,
        atk,
        dmg
    }

	// Use this for initialization
	IEnumerator Start () {
        
        yield return new WaitForSeconds(0.5f);
        // Robots get no Animator reference, so only the robot paths, which never touch anim, suit
        // them.
        if (!isRobot) {
            anim = gameObject.GetComponent<Animator>();
        }
        
        player = GameObject.FindGameObjectWithTag("Player");
        yield return new WaitForSeconds(8f);
        canAtk = true;
	}

	// Update is called once per frame
	void Update () {
        if (life <= 0) {
            Instantiate(particleDeath, transform.position, particleDeath.transform.rotation);
            Destroy(gameObject);
        }
	}

    /// <summary>
    /// Only robots take damage here. A melee hit counts only while the player's Movement reports
    /// ataking, and a ranged projectile is destroyed on contact.
    /// </summary>
    void OnTriggerEnter(Collider other){
        switch (other.tag) {
            case "MeleeWeapon":
                if (isRobot) {
                    if (player.GetComponent<Movement>().ataking) {
                        ApplyDamageRobot();
                    }
                }

                break;

            case "RangedWeapon":
                if (isRobot) {
                    Destroy(other.gameObject);
                    ApplyDamageRobot();
                }
                break;

            default:
                break;
        }
    }

    void ApplyDamage() {
        StartCoroutine(ChangeShaderTint());
    }

    void ApplyDamageRobot() {
        StartCoroutine(ChangeShaderTintRobot());
    }

    IEnumerator ChangeShaderTintRobot() {
        // Needs at least three materials on this renderer. With robotReceiveDmg 10 and life 100,
        // the tenth hit brings life to 0 and Update removes the robot.
        renderer.materials[0].SetColor("_Color", Color.red);
        renderer.materials[1].SetColor("_Color", Color.red);
        renderer.materials[2].SetColor("_Color", Color.red);
        life = life - robotReceiveDmg;
        yield return new WaitForSeconds(0.1F);
        renderer.materials[0].SetColor("_Color", Color.white);
        renderer.materials[1].SetColor("_Color", Color.white);
        renderer.materials[2].SetColor("_Color", Color.white);
        Instantiate(particleDmg, transform.position, particleDmg.transform.rotation);
    }

    IEnumerator ChangeShaderTint() {
        enemyBody.renderer.material.SetColor("_Color", Color.red);
        enemyHead.renderer.material.SetColor("_Color", Color.red);
        anim.SetBool("Dmg", true);
        life = life - 20;
        StartCoroutine(waitDamage());

        yield return new WaitForSeconds(0.1F);
        enemyBody.renderer.material.SetColor("_Color", Color.white);
        enemyHead.renderer.material.SetColor("_Color", Color.white);
    }

    IEnumerator waitDamage() {
        yield return new WaitForSeconds(0.2F);
        anim.SetBool("Dmg", false);
        anim.SetBool("Idle", true);
    }

    /// <summary>
    /// The Atk flag goes up at once, and the sound, shot effect and bullet follow 0.27 s later.
    /// Without canAtk, only the end step runs.
    /// </summary>
    public IEnumerator startAtk() {
        if (canAtk) {
            anim.SetBool("Atk", true);
            yield return new WaitForSeconds(0.27f);
            audio.Play();
            Instantiate(particleShot, pivotWeapon.transform.position, pivotWeapon.transform.rotation);
            Instantiate(bullet, pivotWeapon.transform.position, pivotWeapon.transform.rotation);
        }
        StartCoroutine(endAtk());
    }

    /// <summary>
    /// The robot version waits first, then checks canAtk, and plays no animation or sound.
    /// </summary>
    public IEnumerator startAtkRobot() {
        yield return new WaitForSeconds(0.27f);
        if (canAtk) {
            Instantiate(particleShot, pivotWeapon.transform.position, pivotWeapon.transform.rotation);
            Instantiate(bullet, pivotWeapon.transform.position, pivotWeapon.transform.rotation);
        }
        StartCoroutine(endAtkRobot());
    }

    public IEnumerator endAtk() {
        yield return new WaitForSeconds(0.2f);
        anim.SetBool("Atk", false);
        anim.SetBool("Idle", true);
        StartCoroutine(GetComponentInChildren<EnemyRangeAttack>().startAtk());
    }

    public IEnumerator endAtkRobot() {
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(GetComponentInChildren<EnemyRangeAttack>().startAtkRobot());
    }
}
