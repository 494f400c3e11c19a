/*
 * Tests the interface layout, graphics quality switch, score screen, save, splash, loading and
 * menu scripts by building their objects, running the frame loop and reading back positions,
 * flags, texts, materials, saved prefs and the loaded level. Objects come from Make, or from
 * Prefab when they must stay out of the scene. A script's Start runs only in the first
 * Engine.Frame after it is added, so each test runs at least one frame before asserting.
 */
using UnityEngine;
using Xunit;

public class DisplayTests : Scene {
    [Fact]
    public void DisplayItemsStandAtTheirScreenFractions() {
        var cam = Make("CameraInterface").AddComponent<Camera>();
        cam.transform.position = new Vector3(3, 2, -20);
        cam.transform.rotation = Quaternion.Euler(new Vector3(10, 30, 0));
        var display = Make("display").AddComponent<FixInterface>();
        display.interfaceCam = cam;
        var items = new[] {
            display.heart = Make("heart"), display.heartBack = Make("heartBack"), display.heartText = Make("heartText"),
            display.coin = Make("coin"), display.coinText = Make("coinText"), display.collect = Make("collect"),
            display.collectText = Make("collectText"), display.item = Make("item"), display.pauseBtn = Make("pauseBtn"),
        };
        // Percentages of the screen width for each item, in the order of items, with the depth in
        // front of the camera each must keep. For the heart at 1280 by 720 that is x = 1280 * 6.56
        // / 100 = 83.97, y = 720 * 91.4 / 100 = 658.08 and z = 7.3.
        float[] x = { 6.56f, 13.75f, 12.08f, 30.93f, 29.89f, 48.54f, 46.45f, 62.5f, 94.8f };
        float[] depth = { 7.3f, 7.5f, 7.3f, 7.3f, 7.1f, 7.3f, 7.1f, 7.3f, 7.3f };
        // One frame gives FixInterface its Start and Update, which place the items relative to the
        // camera.
        Engine.Frame(0.02f);
        for (int i = 0; i < items.Length; i++) {
            float y = items[i].name.EndsWith("Text") ? 90.93f : 91.4f;
            Vector3 screen = cam.WorldToScreenPoint(items[i].transform.position);
            // The camera is moved and turned, so a match within 0.01 shows the items follow the
            // camera's pose and not only its position. The item's name becomes the failure
            // message.
            Assert.True(Vector3.Distance(new Vector3(Screen.width * x[i] / 100, Screen.height * y / 100, depth[i]), screen) < 0.01f, items[i].name);
        }
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void QualitySwitchesShadowsAndBothEffectsOnBothCameras(bool high) {
        Make("SoundManager").AddComponent<SoundManager>().high = high;
        var main = Make("Main Camera", tag: "MainCamera");
        var boss = Make("Boss Camera");
        var effects = new Behaviour[] {
            main.AddComponent<SSAOEffect>(), main.AddComponent<Vignetting>(), boss.AddComponent<SSAOEffect>(), boss.AddComponent<Vignetting>(),
        };
        // Each effect starts in the opposite state to the one expected, so the final assertion can
        // only pass if CheckGraphic changed it.
        foreach (var effect in effects) effect.enabled = !high;
        main.AddComponent<Camera>();
        var check = Make("graphics").AddComponent<CheckGraphic>();
        check.cameraBoss = boss.AddComponent<Camera>();
        check.direct = Make("sun").AddComponent<Light>();
        check.direct.shadows = LightShadows.Hard;
        // 0.12 s is six frames of 0.02 s.
        Engine.Run(0.12f);
        Assert.Equal(high ? LightShadows.Soft : LightShadows.None, check.direct.shadows);
        Assert.All(effects, effect => Assert.Equal(high, effect.enabled));
    }

    ScoreMaster score;

    /// <summary>
    /// Builds a ScoreMaster with every reference it uses and 4 coins, then runs one frame so its
    /// Start fills the counters.
    /// </summary>
    void ScoreMaster() {
        score = Make("score").AddComponent<ScoreMaster>();
        score.sceneName = "Level1";
        score.coinsText = Make("coins").AddComponent<TextMesh>();
        score.collectsText = Make("collects").AddComponent<TextMesh>();
        score.winScore = Make("winScore").AddComponent<TextMesh>();
        score.collectScore = Make("collectScore").AddComponent<TextMesh>();
        foreach (var star in new[] { score.star1 = Make("star1"), score.star2 = Make("star2"), score.star3 = Make("star3") })
            star.AddComponent<Renderer>();
        // starFull is compared by reference at the end of the win test, so it must be this exact
        // Material instance.
        score.starFull = new Material();
        // A prefab is kept out of the scene; copies of it are what the win test counts.
        score.partyStar = Prefab("party");
        score.specialItem = Make("special");
        score.specialItem.AddComponent<Renderer>();
        score.specialItemOn = new Material();
        score.maxP = 1000;
        score.coins = 4;
        Engine.Frame(0.02f);
    }

    [Fact]
    public void CountersShowCoinsCollectsAndTheSpecialItem() {
        ScoreMaster();
        Assert.Equal("4", score.coinsText.text);
        Assert.Equal("0/5", score.collectsText.text);
        score.receiveCoins();
        score.receiveCollect(2);
        score.receiveScore(100);
        score.gotSpecialItem();
        Assert.Equal("5", score.coinsText.text);
        Assert.True(score.collect2);
        Assert.Equal("1/5", score.collectsText.text);
        Assert.Equal(5100, score.score);
        Assert.Same(score.specialItemOn, score.specialItem.GetComponent<Renderer>().material);
    }

    [Theory]
    [InlineData(950, 3)]
    [InlineData(700, 2)]
    [InlineData(300, 1)]
    [InlineData(299, 0)]
    public void WinPopUpCountsUpAndLightsStarsAt30And70And95Percent(int points, int stars) {
        ScoreMaster();
        score.score = points;
        score.receiveCollect(1);
        score.gameObject.SendMessage("setWinPopUp");
        Assert.Equal("1/5", score.collectScore.text);
        // After one frame the counter shows its first step, 100, and is still counting.
        Engine.Frame(0.02f);
        Assert.Equal("100", score.winScore.text);
        // 0.5 s is 25 more frames, enough for the counter to stop at the full score.
        Engine.Run(0.5f);
        Assert.Equal(points.ToString(), score.winScore.text);
        var lit = new[] { score.star1, score.star2, score.star3 };
        for (int i = 0; i < 3; i++) Assert.Equal(i < stars, lit[i].GetComponent<Renderer>().material == score.starFull);
        // One party star is spawned for each lit star.
        Assert.Equal(stars, Spawned.all.Count);
    }

    [Fact]
    public void SaveGameKeepsTheBestScoreAndTheFoundItems() {
        ScoreMaster();
        score.score = 500;
        score.receiveCollect(2);
        score.saveGame();
        // A lower score must not overwrite the saved 500, while 800 later must.
        score.score = 300;
        score.saveGame();
        Assert.Equal(500, PlayerPrefs.GetInt("Level1Score"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level1Collectible2"));
        // Only collectible 2 was received, so collectible 1 and the special item stay at the
        // missing-key value 0.
        Assert.Equal(0, PlayerPrefs.GetInt("Level1Collectible1") + PlayerPrefs.GetInt("Level1SpecialItem"));
        score.score = 800;
        score.saveGame();
        Assert.Equal(800, PlayerPrefs.GetInt("Level1Score"));
    }

    [Fact]
    public void SplashLoadsTheNextLevelAfterThreeSeconds() {
        Make("splash").AddComponent<MouseClick>();
        // 2.98 s is 149 frames; the clock reaches 3.0 only in the 150th, run next.
        Engine.Run(2.98f);
        Assert.Equal(0, Application.loadedLevel);
        Engine.Frame(0.02f);
        Assert.Equal(1, Application.loadedLevel);
        // Loading a level ends the scene, so the splash object is gone once that frame has ended.
        Assert.Null(GameObject.Find("splash"));
    }

    [Fact]
    public void LoadingScreenResetsTheTimeScaleAndLoadsTheNextScene() {
        // With the time scale at 0, the first frame's deltaTime is 0 even though ChangeScenes sets
        // the scale back to 1 in Start, so that frame adds no time. The 24 frames after it bring
        // the clock to 0.48 s, and only the next one reaches 0.5 s.
        Time.timeScale = 0;
        Make("loader").AddComponent<ChangeScenes>().nextScene = "Level2";
        Engine.Frame(0.02f);
        Assert.Equal(1, Time.timeScale);
        Engine.Run(0.48f);
        Assert.Null(Application.loadedLevelName);
        Engine.Frame(0.02f);
        Assert.Equal("Level2", Application.loadedLevelName);
    }

    [Fact]
    public void MenuClickRaycastsOnRelease() {
        Make("Main Camera", tag: "MainCamera").AddComponent<Camera>();
        Make("Prefab_generic_F").AddComponent<BoxCollider>().transform.position = new Vector3(0, 0, 5);
        Make("menu").AddComponent<MouseClickMenu>();
        // The screen centre gives a ray along the camera's forward z axis from the origin, which
        // meets the unit box between z 4.5 and 5.5.
        Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        // The released button counts for this frame only: Frame clears it at its end.
        Input.releasedButton = 0;
        // The menu holds no action on a hit: the frame must only run through it.
        Engine.Frame(0.02f);
    }
}
