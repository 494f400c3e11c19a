// The start: plays the engine's part on the stand-in in stubs/. It builds the objects as a scene would
// hold them, runs the frame loop, delivers the contacts and animation events, and prints what happens.
using System;
using UnityEngine;

static class Program {
    static GameObject Make(string name, Transform parent = null) {
        var go = new GameObject(name);
        go.transform.parent = parent;
        return go;
    }

    static void Main() {
        // 1. The splash scene.
        Make("Splash").AddComponent<MouseClick>();
        Engine.Run(3);
        Console.WriteLine("Splash: level " + Application.loadedLevel + " loaded");

        // 2. A level with the camera, the player and one melee enemy.
        Make("Main Camera").tag = "MainCamera";
        var player = Make("Player");
        player.tag = "Player";
        player.AddComponent<LifeManager>();
        var movement = player.AddComponent<Movement>();

        var father = Make("father");
        father.transform.position = new Vector3(0, 0, 8);
        father.AddComponent<CharacterController>();
        var body = Make("enemy", father.transform);
        body.AddComponent<Animator>();
        body.AddComponent<AudioSource>();
        var area = Make("areaAttack", father.transform);
        area.AddComponent<EnemyAttack>();
        var enemy = body.AddComponent<EnemyController>();
        enemy.father = father;
        enemy.areaAttack = area;
        enemy.mesh = Make("mesh", body.transform);
        enemy.meshHead = Make("meshHead", body.transform);
        enemy.mesh.AddComponent<Renderer>();
        enemy.meshHead.AddComponent<Renderer>();
        enemy.partReceiveDmg = Engine.Prefab(new GameObject("partReceiveDmg"));
        enemy.partDeath = Engine.Prefab(new GameObject("partDeath"));
        enemy.coins = Engine.Prefab(new GameObject("coins"));
        enemy.walkAroundHelper = Engine.Prefab(new GameObject("walkAroundHelper"));
        Engine.Run(0.02f);

        // 3. The run animation's event: the enemy closes in.
        body.SendMessage("runTime");
        for (int second = 1; second <= 3; second++) {
            Engine.Run(1);
            Console.WriteLine("Second " + second + ": enemy " + Vector3.Distance(father.transform.position, player.transform.position).ToString("F2") + " from the player");
        }

        // 4. The player attacks: the weapon touches the enemy every 0.5 s until it dies.
        movement.ataking = true;
        var weapon = Make("weapon", player.transform);
        weapon.tag = "MeleeWeapon";
        var blade = weapon.AddComponent<Collider>();
        while (GameObject.Find("father") != null) {
            body.SendMessage("OnTriggerEnter", blade);
            Console.WriteLine("Hit: enemy life " + enemy.life);
            Engine.Run(0.5f);
        }
        Console.WriteLine("Left in the scene: " + GameObject.Find("partDeath(Clone)")?.name + ", " + GameObject.Find("coins(Clone)")?.name);
        Console.WriteLine("The enemy root is gone: " + (GameObject.Find("father") == null));
    }
}
