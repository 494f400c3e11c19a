/*
 * Checks the level props one behaviour per test: cannon volleys and their balls, a boat that
 * shoots until sunk, gates that activate the boss area, compass or map, a teleport door, guidance
 * arrows, hit effects, billboards, spinners, a scene spawner, image scaling and a position log.
 * Each test builds only the objects it needs and wires prefabs through the Scene helpers, so their
 * copies land in Spawned.all. It then advances time with Engine.Run or Engine.Frame and checks
 * positions, activity, alpha or counts at chosen moments. Messages such as OnTriggerEnter and
 * killMe are sent by hand.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class LevelTests : Scene {
    [Fact]
    public void CannonDropsWavesInsideItsFootprintUntilKilled() {
        // A 4x1x6 BoxCollider centred on (10,0,10) gives the footprint x 8 to 12 and z 7 to 13;
        // every ball is expected at height 10.
        var cannon = Make("cannon");
        cannon.transform.position = new Vector3(10, 0, 10);
        cannon.AddComponent<BoxCollider>().size = new Vector3(4, 1, 6);
        var volley = cannon.AddComponent<CannonBall>();
        volley.ball = Prefab("ball");
        // Three balls appear within 0.3 s and three more by 3.6 s.
        Engine.Run(0.3f);
        Assert.Equal(3, Spawned.all.Count);
        Engine.Run(3.3f);
        Assert.Equal(6, Spawned.all.Count);
        Assert.All(Spawned.all, b => {
            Assert.InRange(b.transform.position.x, 8, 12);
            Assert.InRange(b.transform.position.z, 7, 13);
            Assert.Equal(10, b.transform.position.y);
        });
        // After killMe, 4 more seconds add no balls.
        cannon.SendMessage("killMe");
        Engine.Run(4);
        Assert.Equal(6, Spawned.all.Count);
    }

    [Fact]
    public void BallFallsExplodesOnItsFirstContactAndGoes() {
        var ball = Make("ball");
        var body = ball.AddComponent<Rigidbody>();
        var sound = ball.AddComponent<AudioSource>();
        var collider = ball.AddComponent<Collider>();
        var script = ball.AddComponent<Ball>();
        script.explosionParticle = Prefab("explosionParticle");
        script.explosion = Prefab("explosion");
        // After one frame the ball is expected to be moving down.
        Engine.Frame(0.02f);
        Assert.True(body.velocity.y < 0);
        // The first contact makes it kinematic and a trigger, plays its sound and spawns both
        // effects at once.
        ball.SendMessage("OnCollisionEnter", new Collision { gameObject = Make("ground") });
        Assert.True(body.isKinematic && collider.isTrigger && sound.isPlaying);
        Assert.Equal(2, Spawned.all.Count);
        // The ball is removed between 1.38 s and 1.42 s after the hit.
        Engine.Run(1.38f);
        Assert.NotNull(GameObject.Find("ball"));
        Engine.Run(0.04f);
        Assert.Null(GameObject.Find("ball"));
    }

    [Fact]
    public void BoatShootsUntilACannonBallSinksIt() {
        var boat = Make("boat");
        var shooter = boat.AddComponent<BoatParticles>();
        // With time at 1, three shots are expected within 3.1 s.
        shooter.time = 1;
        shooter.pivotForParticle = Make("pivot");
        shooter.particleShoot = Prefab("shot");
        shooter.deathParticle = Engine.Prefab(new GameObject("sink"));
        Engine.Run(3.1f);
        Assert.Equal(3, Spawned.all.Count);
        // A Player touch does not sink the boat, but a CannonBall touch does; no further shots
        // follow, and the sink particle is not counted because it lacks Spawned.
        boat.SendMessage("OnTriggerEnter", Touch("Player"));
        boat.SendMessage("OnTriggerEnter", Touch("CannonBall"));
        Engine.Run(3);
        Assert.Equal(3, Spawned.all.Count);
        Assert.Null(GameObject.Find("boat"));
        Assert.NotNull(GameObject.Find("sink(Clone)"));
    }

    [Fact]
    public void OnlyThePlayerCallsTheBoss() {
        var gate = Make("gate").AddComponent<CallBoss>();
        gate.bossArea = Make("boss");
        gate.bossArea.SetActive(false);
        // An Enemy-tagged touch leaves the boss area inactive, while a Player touch activates it.
        gate.gameObject.SendMessage("OnTriggerEnter", Touch("Enemy"));
        Assert.False(gate.bossArea.activeSelf);
        gate.gameObject.SendMessage("OnTriggerEnter", Touch("Player"));
        Assert.True(gate.bossArea.activeSelf);
    }

    /// <summary>
    /// Rows: the compass shows when gotCompass is true; the map shows only when gotCompass is false
    /// and gotMap is true; nothing shows when both are false.
    /// </summary>
    [Theory]
    [InlineData(true, true, true, false)]
    [InlineData(false, true, false, true)]
    [InlineData(false, false, false, false)]
    public void ItemGateShowsTheCompassBeforeTheMap(bool gotCompass, bool gotMap, bool compassShown, bool mapShown) {
        var gate = Make("gate").AddComponent<GetItem>();
        gate.compass = Make("compass");
        gate.map = Make("map");
        gate.compass.SetActive(false);
        gate.map.SetActive(false);
        var player = Player();
        player.GetComponent<LifeManager>().gotCompass = gotCompass;
        player.GetComponent<LifeManager>().gotMap = gotMap;
        gate.gameObject.SendMessage("OnTriggerEnter", player.AddComponent<Collider>());
        Assert.Equal(compassShown, gate.compass.activeSelf);
        Assert.Equal(mapShown, gate.map.activeSelf);
    }

    [Fact]
    public void TeleportMovesThePlayerWhileTheScreenIsBlack() {
        var player = Player();
        var door = Make("door").AddComponent<GoInside>();
        door.goTeleport = Make("inside").transform;
        door.goTeleport.position = new Vector3(50, 0, 50);
        door.spawnPoint = Make("spawn");
        Engine.Frame(0.02f);
        // makeTeleport is started directly as a coroutine, and the spawn point is already set
        // before any time passes.
        door.StartCoroutine(door.makeTeleport());
        Assert.Equal(door.spawnPoint, player.GetComponent<LifeManager>().spawPoint1);
        // Expected fade: alpha 0.5 at 0.5 s with the player still at the origin, 1 at 1 s with the
        // player at the teleport target, and 0 again by 2.1 s.
        Material fade = iTween.CameraFadeAdd().renderer.material;
        Engine.Run(0.5f);
        Assert.Equal(0.5f, fade.color.a, 3);
        Near(Vector3.zero, player.transform.position);
        Engine.Run(0.5f);
        Assert.Equal(1, fade.color.a, 3);
        Near(new Vector3(50, 0, 50), player.transform.position);
        Engine.Run(1.1f);
        Assert.Equal(0, fade.color.a, 3);
    }

    [Fact]
    public void ArrowFliesToItsPointThenBobsEvenWhenPaused() {
        var arrow = Make("arrow");
        arrow.AddComponent<ArrowUpDown>();
        var trigger = Make("trigger").AddComponent<MoveArrow>();
        trigger.arrow = arrow;
        trigger.arrowGoPoint = Make("point");
        trigger.arrowGoPoint.transform.position = new Vector3(0, 5, 3);
        var target = Make("target");
        target.AddComponent<ArrowUpDown>().isTargetItem = true;
        // Within 0.5 s the isTargetItem target bobs up by 0.5; within 1 s the arrow reaches the
        // point and the trigger has deleted itself.
        trigger.gameObject.SendMessage("OnTriggerEnter", Touch("Player"));
        Engine.Run(0.5f);
        Near(new Vector3(0, 0.5f, 0), target.transform.position);
        Engine.Run(0.5f);
        Near(new Vector3(0, 5, 3), arrow.transform.position);
        Assert.Null(GameObject.Find("trigger"));
        // With timeScale 0, the arrow still bobs 0.5 up and back over 1 s, so the test expects
        // that motion not to depend on scaled time.
        Time.timeScale = 0;
        Engine.Run(0.5f);
        Near(new Vector3(0, 5.5f, 3), arrow.transform.position);
        Engine.Run(0.5f);
        Near(new Vector3(0, 5, 3), arrow.transform.position);
    }

    [Fact]
    public void MoveOrDeleteRemovesTheArrowAndTheTrigger() {
        var trigger = Make("trigger").AddComponent<MoveArrow>();
        trigger.arrow = Make("arrow");
        // With moveOrDelete set, a Player touch removes both the arrow and the trigger within one
        // frame.
        trigger.moveOrDelete = true;
        trigger.gameObject.SendMessage("OnTriggerEnter", Touch("Player"));
        Engine.Frame(0.02f);
        Assert.Null(GameObject.Find("arrow"));
        Assert.Null(GameObject.Find("trigger"));
    }

    [Fact]
    public void BlinkingArrowFadesInAndOutUntilFadeEnd() {
        var arrow = Make("arrow");
        arrow.AddComponent<Renderer>().enabled = false;
        arrow.AddComponent<FadeArrowInterface>();
        // The renderer starts disabled, and fadeOn enables it at once.
        arrow.SendMessage("fadeOn");
        Assert.True(arrow.renderer.enabled);
        // Alpha is 1 at 1 s and 0.4 at 1.6 s, which fits a fall of 1 per second.
        Engine.Run(1);
        Assert.Equal(1, arrow.renderer.material.color.a, 3);
        Engine.Run(0.6f);
        Assert.Equal(0.4f, arrow.renderer.material.color.a, 3);
        // fadeEnd hides the renderer within 1 s and leaves alpha where it stopped.
        arrow.SendMessage("fadeEnd");
        Engine.Run(1);
        Assert.False(arrow.renderer.enabled);
        Assert.Equal(0.4f, arrow.renderer.material.color.a, 3);
    }

    [Fact]
    public void HitEffectFacesTheCameraFadesAndGoes() {
        // The camera sits 10 units behind on -z.
        Make("camera", tag: "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        var prefab = Engine.Prefab(new GameObject("hit"));
        prefab.AddComponent<Renderer>().material.SetColor("_TintColor", Color.white);
        prefab.AddComponent<FadeHit>();
        var hit = (GameObject)UnityEngine.Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
        Engine.Frame(0.02f);
        // After the first frame, _TintColor alpha is 0.9 and the effect's forward points at -z,
        // toward the camera.
        Assert.Equal(0.9f, hit.renderer.material.GetColor("_TintColor").a, 3);
        Near(new Vector3(0, 0, -1), hit.transform.TransformDirection(Vector3.forward));
        // The effect still exists after 1.18 s in total and is gone one frame later.
        Engine.Run(1.16f);
        Assert.NotNull(GameObject.Find("hit(Clone)"));
        Engine.Frame(0.02f);
        Assert.Null(GameObject.Find("hit(Clone)"));
        // The next hit from the same prefab fades from full alpha again.
        var next = (GameObject)UnityEngine.Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
        Engine.Frame(0.02f);
        Assert.Equal(0.9f, next.renderer.material.GetColor("_TintColor").a, 3);
    }

    [Fact]
    public void BillboardFacesTheMainCamera() {
        // The camera is 10 units up, so facing it turns forward to +y.
        Make("camera", tag: "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 10, 0);
        var board = Make("board");
        board.AddComponent<LookCamera>();
        Engine.Frame(0.02f);
        Near(new Vector3(0, 1, 0), board.transform.TransformDirection(Vector3.forward));
    }

    [Fact]
    public void SpinnerTurnsAboutZAndBasketsAboutY() {
        var spinner = Make("spinner").AddComponent<RotateObject>();
        var basket = Make("basket").AddComponent<RotateObject>();
        // At 90 per second for 1 s, the spinner's x axis turns to +y (a quarter turn about z) and
        // the basket's forward turns to +x (a quarter turn about y).
        spinner.rotateSpeed = basket.rotateSpeed = 90;
        basket.isBasket = true;
        Engine.Run(1);
        Near(new Vector3(0, 1, 0), spinner.transform.TransformDirection(new Vector3(1, 0, 0)));
        Near(new Vector3(1, 0, 0), basket.transform.TransformDirection(Vector3.forward));
    }

    [Fact]
    public void SceneSpawnerPlacesACopyOfEachPrefab() {
        var first = Prefab("first");
        var second = Prefab("second");
        second.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
        // The copies are expected in array order, both at (150,-150,150), each keeping its
        // prefab's rotation.
        Make("spawner").AddComponent<SceneInstantiate>().objetos = new[] { first, second };
        Engine.Frame(0.02f);
        Assert.Equal(new[] { "first(Clone)", "second(Clone)" }, Spawned.all.ConvertAll(g => g.name));
        Assert.All(Spawned.all, g => Near(new Vector3(150, -150, 150), g.transform.position));
        Near(new Vector3(1, 0, 0), Spawned.all[1].transform.TransformDirection(Vector3.forward));
    }

    [Fact]
    public void ImageKeepsItsProportionUnlessItRemovesItself() {
        var quad = Engine.Prefab(new GameObject("quad"));
        quad.AddComponent<Renderer>().material.mainTexture = new Texture { width = 512, height = 256 };
        var keep = quad.AddComponent<KeepImageInProportion>();
        quad.transform.localScale = new Vector3(4, 1, 1);
        // OnDrawGizmosSelected sets the z scale to x times height over width: 4 * 256 / 512 = 2.
        quad.SendMessage("OnDrawGizmosSelected");
        Near(new Vector3(4, 1, 2), quad.transform.localScale);
        // The copy made before needToDestroy is set false loses the component on its first frame;
        // the later copy keeps it and rescales x 6 to z 3.
        var removed = (GameObject)UnityEngine.Object.Instantiate(quad, Vector3.zero, Quaternion.identity);
        keep.needToDestroy = false;
        var kept = (GameObject)UnityEngine.Object.Instantiate(quad, Vector3.zero, Quaternion.identity);
        kept.transform.localScale = new Vector3(6, 1, 1);
        Engine.Frame(0.02f);
        Assert.Null(removed.GetComponent<KeepImageInProportion>());
        Near(new Vector3(6, 1, 3), kept.transform.localScale);
    }

    [Fact]
    public void PositionLogPrintsTheNameAndScreenPosition() {
        Make("CameraInterface").AddComponent<Camera>();
        var item = Make("item");
        item.transform.position = new Vector3(0, 0, 5);
        item.AddComponent<GetPosition>();
        var output = new StringWriter();
        TextWriter console = Console.Out;
        // Console output is captured only around the call, so the expected line holds just the
        // name, four dashes and the screen position.
        Console.SetOut(output);
        item.SendMessage("OnDrawGizmosSelected");
        Console.SetOut(console);
        Assert.Equal("item----(640.0, 360.0, 5.0)", output.ToString().Trim());
    }
}
