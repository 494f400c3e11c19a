using UnityEngine;
using System.Collections;

/// <summary>
/// Lives on a child of the enemy root ("father"); moves, rotates and destroys the root, and
/// switches state from timers and animation events.
/// </summary>
public class EnemyController : MonoBehaviour {
    //=============================== VARIAVEIS ENEMY ===========================//
    public int life = 100;                          //Vida do inimigo.
    public float backForce = 20;                    //Forca de recuo do inimigo.
    public float secWaitToRun = 3;                  //Segundos para esperar antes de iniciar a corrida.
    public float secWaitToAtk = 1.5f;               //Segundos para esperar antes de iniciar o primeiro ataque.
    /// <summary>
    /// Counted from the latest runTime call; when it runs out the enemy goes idle and restarts the run
    /// timer, so chasing loops.
    /// </summary>
    public float secStopChase = 3;                  //Segundos para o inimigo desistir da corrida em direção ao player.
    private Vector3 posToWalkAround = Vector3.zero; //Variavel pra guardar a posicao para o helper caminhar.
    public int receiveDmgMelee = 5;                 //Dano dado no player quando ele receber dano de algum inimigo melee
    public int receiveDmgRange = 10;                //Dano dado no player quando ele receber dano de algum inimigo range
    //=============================== Enemy Status ===========================//
    enum EnemyState {
        idle,
        run,
        atk,
        receiveDmg,
        walkAround,
        atk_L
    }
    //=============================== Fim Enemy Status ===========================//
    //=============================== OBJETOS ===========================//
    private GameObject player;                      //Pegar o player na cena e salvar aqui.
    public GameObject father;                       //Pegar o prefab do objeto pai para colocar variaveis que sao grandezas.
    public GameObject areaAttack;                   //Pegar o prefab da area de atk no objeto pai para poder desabilitar o script quando morrer.                 
    public GameObject mesh;                         //Objeto para pegar o material quando receber dano.
    public GameObject meshHead;                     //Objeto para pegar o material quando receber dano da cabeça.
    public GameObject partReceiveDmg;               //Particula quando receber dano.
    public GameObject partDeath;                    //Particula quando morrer.
    /// <summary>
    /// Compared with a 0..99 roll using &lt;=, so 0 still fires one time in 100 and 99 or more
    /// always fires.
    /// </summary>
    public int porcentagemParaIniciarAtk;           //De 0 a 100, de esperar o tempo necessario para calcular se vai inicar o ataque ou nao.
    public int porcentagemParaIniciarRun;           //De 0 a 100, de esperar o tempo necessario para calcular se vai inicar a corrida ou nao.
    private EnemyState enemySt;                     //Estado inicial do enemy.
    public bool attackTime;                         //tempo que o enemy pode atacar.
    public GameObject walkAroundHelper;             //objeto para recrutar enemy na area de patrulha.
    public GameObject coins;                        //objeto para instanciar moedas aleatorias.
    public GameObject spawFather;
    public bool isPirate;
    public bool isSamurai;
    public bool isSpace;
    //=============================== FIM OBJETOS ===========================//
    //=============================== COMPONENTES ===========================//
    private Animator anim;                          //Componente animator do enemy.
    private GameObject helper;                      //Guardar o helper caso aconteca algum acidente.
    //=============================== FIM COMPONENTES ===========================//
    // Use this for initialization
    void Start () {
        //----------------- COMPONENTES ------------------//
        anim = gameObject.GetComponent<Animator>();
        //----------------- FIM COMPONENTES ------------------//

        //----------------- OBJETOS ------------------//
        player = GameObject.FindGameObjectWithTag("Player");
        //------------------ FIM OBJETOS -----------------//

        //---------------- VARIAVEIS ---------------//
        enemySt = EnemyState.idle;
        // Every enemy is removed after 20 seconds even if never killed: the root goes, with this
        // child and its running coroutines.
        Destroy(father, 20f);
        //--------------- FIM VARIAVEIS -------------//

	}
    
	// Update is called once per frame
	void Update () {
        // ------------- STATUS ION ---------------//
        if (enemySt == EnemyState.run) {
            //Atualiza os parametros
            anim.SetBool("Run", true);
            // Moves along the current facing, then turns toward the player, so the new heading
            // takes effect on the next frame.
            Vector3 forward = father.transform.TransformDirection(Vector3.forward);
            father.GetComponent<CharacterController>().SimpleMove(forward * 1f);
            // Keeps the root's own height so the enemy turns only around the vertical axis.
            father.transform.LookAt(new Vector3(player.transform.position.x, father.transform.position.y, player.transform.position.z));
        } else if (enemySt == EnemyState.walkAround){
            //Atualiza os parametros
            anim.SetBool("Run", true);
            Vector3 forward = father.transform.TransformDirection(Vector3.forward);
            father.GetComponent<CharacterController>().SimpleMove(forward * 0.5f);
            father.transform.LookAt(new Vector3(posToWalkAround.x, father.transform.position.y, posToWalkAround.z));

            // Arrival within 1 unit ends the patrol step; the helper marker is destroyed here
            // because it is no longer needed.
            if (Vector3.Distance(father.transform.position, posToWalkAround) < 1) {
                enemySt = EnemyState.idle;
                anim.SetBool("Run", false);
                anim.SetBool("Idle", true);
                StartCoroutine(startRun(secWaitToRun));
                Destroy(helper);
            }
        }
        // ------------- FIM STATUS ION ---------------//
        // -------------- MORRENDO ------------------//
        if (life <= 0) {
            // Runs every frame while life is 0 or less; destroying the root ends it, since this
            // object is a child of it.
            Instantiate(partDeath, father.transform.position, father.transform.rotation);
            // Coins appear 1.5 units above the root so they do not spawn inside the ground.
            Instantiate(coins, new Vector3(father.transform.position.x, father.transform.position.y + 1.5f, father.transform.position.z), father.transform.rotation);
            Destroy(father);
        }
        // ------------ FIM MORRENDO ------------- =//
        if (attackTime == false) {
            // The attack sound loops, so it has to be stopped whenever the attack window is
            // closed.
            audio.Stop();
        }

        // ------------ COLADO AO CHAO  ------------------- //
        if (!father.GetComponent<CharacterController>().isGrounded) {
            // Extra downward push while airborne; SimpleMove already applies gravity, this only
            // adds to it.
            Vector3 forward = father.transform.TransformDirection(Vector3.down);
            father.GetComponent<CharacterController>().Move(forward * 20 * Time.deltaTime);
        }
        // ----------------- FIM COLADO CHAO ------------------ //
    }//Fim Update
    //------------------------ EVENTOS DO ENEMY ---------------------//
    void OnTriggerEnter(Collider other) {
        switch (other.tag) {
            case "MeleeWeapon":
                
                // A melee hit counts only while the player's attack flag is set, so touching the
                // idle weapon does no damage.
                if (player.GetComponent<Movement>().ataking) {
                    ApplyDamage();
                }
                break;
            case "RangedWeapon":
                // The projectile is destroyed first so it cannot trigger again on the following
                // frames.
                Destroy(other.gameObject);
                ApplyDamageRange();
                break;
            // Reaching the patrol helper ends the walk and schedules the next run.
            case "WalkAround":
                enemySt = EnemyState.idle;
                StartCoroutine(startRun(secWaitToRun));
                Destroy(other.gameObject);
                break;
            default:
                break;
        }
    }


    void ApplyDamage() {
        StartCoroutine(ChangeShaderTint());
    }

    void ApplyDamageRange() {
        StartCoroutine(ChangeShaderTintRange());
    }


    /// <summary>
    /// Ranged hit: flashes red for 0.1 s, then spawns the hit particle; there is no knockback,
    /// unlike melee.
    /// </summary>
    IEnumerator ChangeShaderTintRange(){
        enemySt = EnemyState.receiveDmg;
        anim.SetBool("Dmg", true);
        mesh.renderer.material.SetColor("_Color", Color.red);
        meshHead.renderer.material.SetColor("_Color", Color.red);

        // Damage is applied right away, before the flash ends, so Update can start the death that
        // same frame.
        life = life - receiveDmgRange;
        StartCoroutine(waitDamage());

        yield return new WaitForSeconds(0.1F);
        mesh.renderer.material.SetColor("_Color", Color.white);
        meshHead.renderer.material.SetColor("_Color", Color.white);
        Instantiate(partReceiveDmg, new Vector3(transform.position.x, transform.position.y + 0.4F, transform.position.z), partReceiveDmg.transform.rotation);
        
    }

    /// <summary>
    /// Melee hit: knocks the root back along the player's facing, then flashes red for 0.1 s.
    /// </summary>
    IEnumerator ChangeShaderTint(){   
        Vector3 backMove = player.transform.TransformDirection(Vector3.forward);
        // Move is not scaled by time, so the full backForce distance (20 by default) is applied in
        // a single frame.
        father.GetComponent<CharacterController>().Move(backMove * backForce);
        enemySt = EnemyState.receiveDmg;
        anim.SetBool("Dmg", true);
        mesh.renderer.material.SetColor("_Color", Color.red);
        meshHead.renderer.material.SetColor("_Color", Color.red);

        life = life - receiveDmgMelee;
        StartCoroutine(waitDamage());

        yield return new WaitForSeconds(0.1F);
        mesh.renderer.material.SetColor("_Color", Color.white);
        meshHead.renderer.material.SetColor("_Color", Color.white);
        GameObject party = Instantiate(partReceiveDmg, new Vector3(transform.position.x, transform.position.y + 0.4F, transform.position.z), transform.rotation) as GameObject;
        // Parented so the hit particle follows the enemy while it moves.
        party.transform.parent = father.transform;
    }

    /// <summary>
    /// After 0.1 s the hit state ends and the attack area is told to start running again.
    /// </summary>
    IEnumerator waitDamage() {
        yield return new WaitForSeconds(0.1F);
        anim.SetBool("Dmg", false);
        enemySt = EnemyState.idle;
        StartCoroutine(areaAttack.GetComponent<EnemyAttack>().sendRun());
    }

    /// <summary>
    /// One second after an attack, goes back to idle and queues a run almost at once.
    /// </summary>
    public IEnumerator stopAtk() {
        yield return new WaitForSeconds(1f);
        StartCoroutine(startRun(0.01f));
        anim.SetBool("Idle", true);
        anim.SetBool("Atk", false);
        enemySt = EnemyState.idle;
    }

    /// <summary>
    /// Delay before the looping attack sound depends on enemy type: 0.1 s for pirate or samurai,
    /// 0.5 s for space.
    /// </summary>
    IEnumerator playSound() {
        yield return new WaitForSeconds(0f);
      
        if (isPirate) {
            yield return new WaitForSeconds(0.1f);
        } else if (isSamurai) {
            yield return new WaitForSeconds(0.1f);
        } else if (isSpace) {
            yield return new WaitForSeconds(0.5f);
        }
       
        audio.loop = true;
        audio.Play();
    }
    //------------------------ FIM EVENTOS DO ENEMY -------------------//


    //------------------ TIMES DA ANIMAÇÃO ----------------//
    public void atkTime() {
        attackTime = true;
        enemySt = EnemyState.atk;
    }

    public void atk_LTime() {
        attackTime = true;
        enemySt = EnemyState.atk_L;
    }

    public void idleTime() {
        audio.Stop();
        attackTime = false;

        anim.SetBool("Run", false);
        anim.SetBool("Idle", true);
        anim.SetBool("Atk", false);
        anim.SetBool("Atk_Lunge", false);
        enemySt = EnemyState.idle;
    }

    public void runTime () {
        attackTime = false;

        enemySt = EnemyState.run;
        // Each call restarts the give-up timer, so only one timer forces idle later.
        StopCoroutine("stopChasing");
        StartCoroutine("stopChasing");
    }

    public void receiveDmgTime () {
        attackTime = false;
        enemySt = EnemyState.receiveDmg;
    }
    //----------------- FIM TIMES DA ANIMAÇÃO --------------//

    public IEnumerator startRun(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        calcPerStartRun(waitTime);
        
        
    }

    /// <summary>
    /// Ignores waitTime and the run chance; it always starts the run.
    /// </summary>
    public void calcPerStartRun(float waitTime) {
        runTime();
    }

    public IEnumerator stopChasing() {
        yield return new WaitForSeconds(secStopChase);
        enemySt = EnemyState.idle;
        anim.SetBool("Run", false);
        anim.SetBool("Idle", true);
        StartCoroutine(startRun(secWaitToRun));
    }
    
    //------------ HELPERS ---------------//
    public void walkAround() {
        //Random para x = p
        float pX = Random.Range(1f, 1.5f);
        float pZ = Random.Range(1f, 1.5f);
        int pRandom = Random.Range(0, 100);
        
        if (pRandom >= 0 && pRandom < 25) {
            posToWalkAround = new Vector3(father.transform.position.x + pX, father.transform.position.y, father.transform.position.z + pZ);
        } else if (pRandom >= 25 && pRandom < 50) {
            posToWalkAround = new Vector3(father.transform.position.x - pX, father.transform.position.y, father.transform.position.z + pZ);
        } else if (pRandom >= 50 && pRandom < 75) {
            posToWalkAround = new Vector3(father.transform.position.x + pX, father.transform.position.y, father.transform.position.z - pZ);
        } else if (pRandom >= 75) {
            posToWalkAround = new Vector3(father.transform.position.x - pX, father.transform.position.y, father.transform.position.z - pZ);
        }


        // The helper is a trigger marker; touching it (the "WalkAround" tag) or coming within 1
        // unit ends the walk. A marker left from an earlier walk is removed first.
        Destroy(helper);
        helper = Instantiate(walkAroundHelper, posToWalkAround, walkAroundHelper.transform.rotation) as GameObject;
        enemySt = EnemyState.walkAround;


    }
    //------------ FIM HELPERS -----------//
    //------------ ATTACKS ---------------//
    public IEnumerator startAttack(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        calcPerStartAtk(waitTime);
    }

    public IEnumerator startAttack_L(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        calcPerStartAtk_L(waitTime);
    }


    /// <summary>
    /// Rolls 0..99; on success starts the lunge attack, otherwise rolls again after waitTime, with
    /// no limit on retries.
    /// </summary>
    public void calcPerStartAtk_L(float waitTime) {

        //Gerador de numeros randomicos de 0 a 99
        int pRandom = Random.Range(0, 100);

        //Se olhar para o player.
        // Faces the player before each roll, so the attack starts already aimed.
        father.transform.LookAt(new Vector3(player.transform.position.x, father.transform.position.y, player.transform.position.z));
        //Calculo de probabilidade.
        if (pRandom >= 0 && pRandom <= porcentagemParaIniciarAtk) {
            atkTime();
            //Inicia o ataque.
            anim.SetBool("Atk_Lunge", true);
            anim.SetBool("Run", false);
            StartCoroutine(playSound());
        }
        //Se nao chamar de novo a funcao.
        else {
            StartCoroutine(startAttack_L(waitTime));
        }
    }

    /// <summary>
    /// Same roll and retry as the lunge version, but starts the normal attack.
    /// </summary>
    public void calcPerStartAtk(float waitTime) {

        //Gerador de numeros randomicos de 0 a 99
        int pRandom = Random.Range(0, 100);

        //Se olhar para o player.
        father.transform.LookAt(new Vector3(player.transform.position.x, father.transform.position.y, player.transform.position.z));
        //Calculo de probabilidade.
        if (pRandom >= 0 && pRandom <= porcentagemParaIniciarAtk) {
            atkTime();
            //Inicia o ataque.
            anim.SetBool("Atk", true);
            anim.SetBool("Run", false);
            StartCoroutine(playSound());
        }
        //Se nao chamar de novo a funcao.
        else {
            StartCoroutine(startAttack(waitTime));
        }
    }

    //------------ FIM ATTACKS ---------------//
}
