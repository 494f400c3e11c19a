/*
 * Drives the enemy behaviours through scripted scenes and checks what they do over time. The
 * scenes are a melee enemy under a parent root with the player 8 units away, a ranged enemy with a
 * firing trigger child, and a lone bullet. Each test builds its scene with a helper and advances
 * time with Engine.Run or Engine.Frame. It sends by hand the messages the engine would deliver,
 * such as OnTriggerEnter, runTime or startAttack, then reads back distances, animator booleans,
 * life and the copies recorded in Spawned.all. The fields are filled by a helper, so the helper
 * must run before anything reads them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : Scene {
    /// <summary>
    /// Filled by MeleeEnemy: father is the root that carries the CharacterController and moves, and
    /// body is its child holding the controller, animator and audio.
    /// </summary>
    GameObject player, father, body;
    EnemyController enemy;
    Animator anim;

    /// <summary>A melee enemy as the game joins it, 8 units in front of the player, started.</summary>
    void MeleeEnemy() {
        player = Player();
        father = Make("father");
        father.transform.position = new Vector3(0, 0, 8);
        father.AddComponent<CharacterController>();
        body = Make("enemy", father.transform);
        anim = body.AddComponent<Animator>();
        body.AddComponent<AudioSource>();
        var area = Make("areaAttack", father.transform);
        area.AddComponent<EnemyAttack>();
        // Every reference the controller uses is assigned before Engine.Frame first advances the
        // scene.
        enemy = body.AddComponent<EnemyController>();
        enemy.father = father;
        enemy.areaAttack = area;
        enemy.mesh = Make("mesh", body.transform);
        enemy.mesh.AddComponent<Renderer>();
        enemy.meshHead = Make("meshHead", body.transform);
        enemy.meshHead.AddComponent<Renderer>();
        // Prefab gives assets whose copies add themselves to Spawned.all, so the tests can count
        // the hit particles and helpers the controller spawns.
        enemy.partReceiveDmg = Prefab("partReceiveDmg");
        enemy.partDeath = Prefab("partDeath");
        enemy.coins = Prefab("coins");
        enemy.walkAroundHelper = Prefab("helper");
        Engine.Frame(0.02f);
    }

    /// <summary>
    /// Measured from the parent root because the asserts expect that object to move; body only
    /// follows it as a child.
    /// </summary>
    float Distance() { return Vector3.Distance(father.transform.position, player.transform.position); }

    [Fact]
    public void MeleeEnemyClosesInFacingThePlayerGivesUpAndRunsAgain() {
        MeleeEnemy();
        // After two runTime messages a second apart, the asserts expect the root stopped between 6
        // and 6.1 units away, closer than the starting 8, with its forward at -z, toward the
        // player at the origin.
        body.SendMessage("runTime");
        Engine.Run(1);
        body.SendMessage("runTime");
        Engine.Run(1);
        Assert.InRange(Distance(), 6, 6.1f);
        Near(new Vector3(0, 0, -1), father.transform.TransformDirection(Vector3.forward));
        // Expected timeline from the start: running again by 3.1 s, stopped by 4.1 s, standing
        // still until 6.9 s, then running and closer by 7.3 s.
        Engine.Run(1.1f);
        Assert.True(anim.GetBool("Run"));
        Engine.Run(1);
        Assert.False(anim.GetBool("Run"));
        float stopped = Distance();
        Engine.Run(2.8f);
        // Exact equality checks that the root did not move at all while stopped.
        Assert.Equal(stopped, Distance());
        Engine.Run(0.4f);
        Assert.True(anim.GetBool("Run"));
        Assert.True(Distance() < stopped);
    }

    [Fact]
    public void MeleeHitCountsOnlyWhileAtakingPushesBackAndRunsAgain() {
        MeleeEnemy();
        // A melee weapon touch counts only once the player's Movement has ataking set; before
        // that, life stays at 100.
        Collider weapon = Touch("MeleeWeapon");
        body.SendMessage("OnTriggerEnter", weapon);
        Engine.Run(0.3f);
        Assert.Equal(100, enemy.life);
        player.GetComponent<Movement>().ataking = true;
        // Once ataking is set, the same touch costs 5 life, and the asserts expect at once a push
        // from z 8 to 28, the body mesh red and running stopped.
        body.SendMessage("OnTriggerEnter", weapon);
        Assert.Equal(95, enemy.life);
        Assert.Equal(28, father.transform.position.z, 3);
        Assert.Equal(Color.red, enemy.mesh.renderer.material.GetColor("_Color"));
        Assert.False(anim.GetBool("Run"));
        // 0.2 s later the head mesh is white, a single hit particle copy is parented to the root,
        // and running has resumed.
        Engine.Run(0.2f);
        Assert.Equal(Color.white, enemy.meshHead.renderer.material.GetColor("_Color"));
        Assert.Equal(father.transform, Spawned.all.Single().transform.parent);
        Assert.True(anim.GetBool("Run"));
    }

    [Fact]
    public void RangedHitDestroysTheProjectileAndTakesRangeDamage() {
        MeleeEnemy();
        Collider arrow = Touch("RangedWeapon");
        // A ranged weapon touch costs 10 life, and the projectile is gone after one frame; it is
        // looked up by its own name, "RangedWeapon object".
        body.SendMessage("OnTriggerEnter", arrow);
        Engine.Frame(0.02f);
        Assert.Equal(90, enemy.life);
        Assert.Null(GameObject.Find(arrow.gameObject.name));
    }

    [Fact]
    public void DeathLeavesTheParticleAndCoinsAndRemovesTheRoot() {
        MeleeEnemy();
        // Life 10 minus one 10-point ranged hit reaches zero: after a frame the root and body are
        // gone, the death particle sits at the root's position (0,0,8) and the coins 1.5 units
        // above it.
        enemy.life = 10;
        body.SendMessage("OnTriggerEnter", Touch("RangedWeapon"));
        Engine.Frame(0.02f);
        Assert.Null(GameObject.Find("father"));
        Assert.Null(GameObject.Find("enemy"));
        Near(new Vector3(0, 0, 8), GameObject.Find("partDeath(Clone)").transform.position);
        Near(new Vector3(0, 1.5f, 8), GameObject.Find("coins(Clone)").transform.position);
    }

    [Fact]
    public void AttackRollStartsTheLoopingSoundAndStopAtkRunsAgain() {
        MeleeEnemy();
        // With porcentagemParaIniciarAtk at 99, the test expects the roll in startAttack to lead
        // to an attack within 0.2 s, with a looping sound playing.
        enemy.porcentagemParaIniciarAtk = 99;
        body.SendMessage("startAttack", 0.1f);
        Engine.Run(0.2f);
        Assert.True(anim.GetBool("Atk"));
        Assert.True(body.GetComponent<AudioSource>().loop && body.GetComponent<AudioSource>().isPlaying);
        // stopAtk is expected to end the attack, return to running and stop the sound within 1.1
        // s; startAttack_L then sets Atk_Lunge instead of Atk.
        body.SendMessage("stopAtk");
        Engine.Run(1.1f);
        Assert.False(anim.GetBool("Atk"));
        Assert.True(anim.GetBool("Run"));
        Assert.False(body.GetComponent<AudioSource>().isPlaying);
        body.SendMessage("startAttack_L", 0.1f);
        Engine.Run(0.2f);
        Assert.True(anim.GetBool("Atk_Lunge"));
    }

    [Fact]
    public void WalkAroundEndsAtTheHelperPoint() {
        MeleeEnemy();
        // walkAround spawns exactly one helper copy, whose position is captured at once because
        // the loop below waits for it to be destroyed.
        body.SendMessage("walkAround");
        Vector3 point = Spawned.all.Single().transform.position;
        // Steps at most 250 frames of 0.02 s (5 s) and stops early once the helper is gone, so a
        // helper that never goes fails the asserts rather than looping forever.
        for (int frame = 0; frame < 250 && GameObject.Find("helper(Clone)") != null; frame++) Engine.Frame(0.02f);
        Assert.Null(GameObject.Find("helper(Clone)"));
        Assert.True(Vector3.Distance(father.transform.position, point) < 1);
        Assert.False(anim.GetBool("Run"));
    }

    [Fact]
    public void EnemyIsRemovedAfter20Seconds() {
        MeleeEnemy();
        // Lifetime boundary: the enemy is still present after 19.9 s and, 0.1 s later, both body
        // and root are gone.
        Engine.Run(19.9f);
        Assert.NotNull(GameObject.Find("enemy"));
        Engine.Run(0.1f);
        Assert.Null(GameObject.Find("enemy"));
        Assert.Null(GameObject.Find("father"));
    }

    /// <summary>
    /// Filled by RangedEnemy: root holds EnemyRangeController and trigger is the child holding
    /// EnemyRangeAttack.
    /// </summary>
    GameObject root, trigger;
    EnemyRangeController ranged;

    void RangedEnemy(bool robot) {
        player = Player();
        // The player sits 5 units along +x, so facing it means a forward of (1,0,0).
        player.transform.position = new Vector3(5, 0, 0);
        root = Make("ranged");
        ranged = root.AddComponent<EnemyRangeController>();
        ranged.isRobot = robot;
        // Only the non-robot build gets an Animator; the robot scene runs without one.
        if (!robot) root.AddComponent<Animator>();
        root.AddComponent<AudioSource>();
        // Three materials, so the robot test can check that a hit tints every one of them.
        root.AddComponent<Renderer>().materials = new[] { new Material(), new Material(), new Material() };
        ranged.pivotWeapon = Make("pivot", root.transform);
        ranged.bullet = Prefab("bullet");
        // These particles are made with Engine.Prefab and without Spawned, so Spawned.all counts
        // only bullets.
        ranged.particleShot = Engine.Prefab(new GameObject("shot"));
        ranged.particleDeath = Engine.Prefab(new GameObject("death"));
        ranged.particleDmg = Engine.Prefab(new GameObject("dmg"));
        trigger = Make("range", root.transform);
        var attack = trigger.AddComponent<EnemyRangeAttack>();
        attack.isRobot = robot;
        attack.helper = Make("helper").transform;
        Engine.Frame(0.02f);
    }

    [Fact]
    public void RangedEnemyTurnsAndFiresAfterWarmUpUntilThePlayerLeaves() {
        RangedEnemy(false);
        Collider body = player.AddComponent<Collider>();
        // Entering the trigger turns the root toward the player within 0.1 s.
        trigger.SendMessage("OnTriggerEnter", body);
        Engine.Run(0.1f);
        Near(new Vector3(1, 0, 0), root.transform.TransformDirection(Vector3.forward));
        // No bullet exists 9.5 s after entry; by 13.5 s there are two, the first at the weapon
        // pivot, and the shot sound is playing.
        Engine.Run(9.4f);
        Assert.Empty(Spawned.all);
        Engine.Run(4);
        Assert.Equal(2, Spawned.all.Count);
        Assert.True(root.GetComponent<AudioSource>().isPlaying);
        Near(ranged.pivotWeapon.transform.position, Spawned.all[0].transform.position);
        // Leaving and re-entering at once does not bring back the warm-up: 7 s more already yields
        // two further bullets.
        trigger.SendMessage("OnTriggerExit", body);
        trigger.SendMessage("OnTriggerEnter", body);
        Engine.Run(7);
        Assert.Equal(4, Spawned.all.Count);
        // After the exit, the count is allowed 8 s to settle and must then stay fixed for another
        // 8 s.
        trigger.SendMessage("OnTriggerExit", body);
        Engine.Run(8);
        int shots = Spawned.all.Count;
        Engine.Run(8);
        Assert.Equal(shots, Spawned.all.Count);
    }

    [Fact]
    public void RobotShootsAfterWarmUpTakesDamageAndDies() {
        RangedEnemy(true);
        // The robot is expected to fire exactly once within 10.5 s of entry.
        trigger.SendMessage("OnTriggerEnter", player.AddComponent<Collider>());
        Engine.Run(10.5f);
        Assert.Single(Spawned.all);
        Collider weapon = Touch("MeleeWeapon");
        root.SendMessage("OnTriggerEnter", weapon);
        Assert.Equal(100, ranged.life);
        // Melee damage follows the same ataking rule, but the robot loses 10 per hit and all three
        // materials go red.
        player.GetComponent<Movement>().ataking = true;
        root.SendMessage("OnTriggerEnter", weapon);
        Assert.Equal(90, ranged.life);
        Assert.All(root.renderer.materials, m => Assert.Equal(Color.red, m.GetColor("_Color")));
        // With life 10, one ranged hit destroys the projectile and the whole ranged root and
        // leaves a death particle copy.
        ranged.life = 10;
        Collider shot = Touch("RangedWeapon");
        root.SendMessage("OnTriggerEnter", shot);
        Engine.Frame(0.02f);
        Assert.Null(GameObject.Find(shot.gameObject.name));
        Assert.Null(GameObject.Find("ranged"));
        Assert.NotNull(GameObject.Find("death(Clone)"));
    }

    [Fact]
    public void BulletFliesAlongItsUpAxisAndBreaksOnOtherNames() {
        var bullet = Make("bullet");
        // Rotated 90 degrees about x, the bullet's up axis points along +z, and after 1 s it is
        // expected 20 units along z.
        bullet.transform.rotation = Quaternion.Euler(new Vector3(90, 0, 0));
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<Bullet>();
        Engine.Run(1);
        Near(new Vector3(0, 0, 20), bullet.transform.position);
        // Hitting an object named bullet leaves it intact; hitting a wall destroys it, so Find can
        // only return the other bullet made as the collision partner.
        bullet.SendMessage("OnCollisionEnter", new Collision { gameObject = Make("bullet") });
        Engine.Frame(0.02f);
        Assert.NotNull(GameObject.Find("bullet"));
        bullet.SendMessage("OnCollisionEnter", new Collision { gameObject = Make("wall") });
        Engine.Frame(0.02f);
        Assert.NotEqual(bullet, GameObject.Find("bullet"));
    }
}
