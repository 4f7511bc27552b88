// The host's part: the "game" scene, as its scene file and prefabs would hold it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Scene;

/// <summary>
/// Builds the game scene's object tree and wires each game component's inspector fields to it. Load
/// wraps Build in Host.BeginBuild and Host.FinishBuild. Build makes the audio, canvases, game room,
/// wand, orb and power buttons, then calls helpers for the orb picker, the bricks, the shop and
/// rewards, and the level map. Brick, Bar and GlyphButton make the repeated pieces, and the public
/// fields keep handles that Program and Play read after loading.
/// </summary>
public class GameScene
{
    /// <summary>
    /// Handles to built objects, each set during Build or a helper it calls, for code that reads
    /// labels or touches objects after Load.
    /// </summary>
    public GameObject fx, bgm, manager, startCanvas, persistentCanvas, hud, gameRoom, bat, orb, bottomWall;
    public GameObject fireButton, arcaneButton, fireBar, arcaneBar, blackBar, mainPowerOrb;
    public GameObject overlay, levelClearedPanel, levelFailedPanel, orbLostPop, didntCatchLetter, goalFailed;
    public GameObject wordObject, solvedWord, solvedWordMeaning, coinText, bottle, mapButton, purpleStar;
    public GameObject goalObj, goalText, goalDifText, puzzleLvlText, nomoreLevels, taptap, handTapHome, handTapGameRoom;
    public GameObject shop, confText, nextUnlockable, nextUnlockFill, fireGlyph, arcaneGlyph, blackGlyph;
    public GameObject fireAmt, arcaneAmt, blackAmt, coinsText, heartsText, wandHealthFill, batOverlay;
    public GameObject informPopup, unlockHeader, unlockText, rankTemplate, ranks, buyHeartPop, fbookPanel, fbMainWindow;
    public GameObject levelMapCanvas, content, levelMapPop, playPops, criteriaNotmetObj, criteriaNotmetTxt, coinToSkipText, skipBtns, getcoinsBtn, starEffect, chestFill;
    public GameObject confirmOrb, orbContent, orbOkBtn, orbName, selectedOrb, loadingScreen, loadFill, tipText;
    public GameObject firePowers, blackPowers, fog, lightning, lifeDrainAura;
    public GameObject[] glyphOutPrompts;

    /// <summary>
    /// Power names in bar order: Bar puts entry i at x = -2 + i, so the first sits at -2 and the
    /// fifth at 2; the same order fixes the order of the prefab arrays built from these names.
    /// </summary>
    static readonly string[] FirePowerNames = { "split", "meteor", "powerorb", "recall", "detonate" };
    static readonly string[] ArcanePowerNames = { "mirror", "slowtime", "vortex", "blink", "clone" };
    static readonly string[] BlackPowerNames = { "lifedrain", "blackhole", "teleport", "batswarm", "soulstone" };

    /// <summary>Builds the scene; Awake and OnEnable run when it is finished, as in a loaded scene.</summary>
    public static GameScene Load()
    {
        // Load does not step the host itself; Program steps after calling it.
        Host.BeginBuild();
        GameScene s = new GameScene();
        s.Build();
        Host.FinishBuild();
        return s;
    }

    /// <summary>
    /// Makes a brick prefab whose sprite carries the prefab's own name, with a cell-sized 0.75 by
    /// 0.4 collider and a TriggerLetterBrick. The Rigidbody2D starts at gravity scale 0, and
    /// Play.FallingLetters counts only bricks whose gravity scale is above 0 as falling. The
    /// optional callback runs last, after the standard components are added.
    /// </summary>
    static GameObject Brick(string name, System.Action<GameObject> more = null)
    {
        return Prefab(name, b =>
        {
            b.With<SpriteRenderer>(r => r.sprite = Art(name));
            b.With<BoxCollider2D>(c => c.size = new Vector2(0.75f, 0.4f));
            b.With<Rigidbody2D>(r => r.gravityScale = 0f);
            b.With<TriggerLetterBrick>();
            if (more != null) more(b);
        });
    }

    /// <summary>
    /// Builds an inactive bar holding one inactive button per power, each a sprite named after its
    /// power with a 0.4 circle collider, one unit apart at local y 0.8.
    /// </summary>
    static GameObject Bar(string name, GameObject parent, string[] powers)
    {
        GameObject bar = Obj(name, parent, false);
        for (int i = 0; i < powers.Length; i++)
            Sprite(powers[i], bar, powers[i], false).At(-2f + i, 0.8f).With<CircleCollider2D>(c => c.radius = 0.4f);
        return bar;
    }

    /// <summary>
    /// A UI glyph button with Image, Button and Animator, and a gamesLeft label as its only child.
    /// </summary>
    static GameObject GlyphButton(string name, GameObject parent)
    {
        GameObject glyph = Ui(name, parent);
        glyph.With<Image>();
        glyph.With<Button>();
        glyph.With<Animator>();
        Label("gamesLeft", glyph);
        return glyph;
    }

    /// <summary>
    /// The steps feed one another: each With setter runs at once, so BuildOrbConfirm must come
    /// before the GameManager setter that reads confirmOrb, BuildBricks needs manager to exist, and
    /// BuildLevelMap must come before the GameOver setter that reads levelMapCanvas.
    /// </summary>
    void Build()
    {
        MainCamera();
        fx = Obj("fx", null, true, "fx");
        // Three children, source0 to source2, handed to PlayAudio as its SourceObj array.
        GameObject[] sources = Enumerable.Range(0, 3).Select(i => Obj("source" + i, fx)).ToArray();
        // PlayAudio gets 32 named clips, clip0 to clip31, in index order.
        fx.With<PlayAudio>(p => { p.SourceObj = sources; p.audioClips = Enumerable.Range(0, 32).Select(i => new AudioClip("clip" + i, 1f)).ToArray(); });

        bgm = Obj("bgm", null, true, "bgm");
        bgm.With<AudioSource>();
        bgm.With<AdsController>();
        bgm.With<LocalizationData>();
        bgm.With<PersistentStaticVars>();

        // Canvases: the home screen over the game room, the HUD, and the popups of a round's end.
        startCanvas = Ui("startCanvas", null);
        handTapHome = Ui("handTapHome", startCanvas, false);
        persistentCanvas = Ui("persistentCanvas", null);
        coinsText = Label("coins", persistentCanvas);
        heartsText = Label("hearts", persistentCanvas);
        hud = Ui("hud", null);
        fireAmt = Label("fireAmt", hud);
        fireAmt.With<Animator>();
        arcaneAmt = Label("arcaneAmt", hud);
        arcaneAmt.With<Animator>();
        blackAmt = Label("blackAmt", hud);
        blackAmt.With<Animator>();
        wandHealthFill = Ui("wandHealthFill", hud);
        wandHealthFill.With<Image>();
        puzzleLvlText = Label("puzzleLvl", hud);
        // Prompts in fire, arcane, black order, all inactive; InformPlayer receives the array as
        // glyphOutPromt.
        glyphOutPrompts = new[] { Ui("fireOut", hud, false), Ui("arcaneOut", hud, false), Ui("blackOut", hud, false) };

        overlay = Ui("gameRoomOverlay", null);
        // Every round-end panel starts inactive under the overlay canvas; GameScore and GameOver
        // receive them.
        levelClearedPanel = Ui("levelCleared", overlay, false);
        levelFailedPanel = Ui("levelFailed", overlay, false);
        orbLostPop = Ui("orbLostPop", overlay, false);
        didntCatchLetter = Ui("didntCatchLetter", overlay, false);
        goalFailed = Ui("goalFailed", overlay, false);
        // The word panel and its two labels sit inside levelClearedPanel, so they show only while
        // that panel is active; Program reads solvedWord and solvedWordMeaning after a clear.
        wordObject = Ui("word", levelClearedPanel, false);
        solvedWord = Label("solvedWord", wordObject);
        solvedWordMeaning = Label("solvedWordMeaning", wordObject);
        coinText = Label("coinsWon", levelClearedPanel);
        purpleStar = Ui("purpleStar", levelClearedPanel, false);
        // Kept in a local; only GameScore's purplestarTxt refers to it.
        GameObject purplestarTxt = Label("purpleStarText", levelClearedPanel, false);
        mapButton = Ui("mapButton", levelFailedPanel, false);
        // An active child of the inactive failed panel, given the map button.
        Ui("spill", levelFailedPanel).With<LevelFailedSpill>(l => l.mapButton = mapButton);
        GameObject orbLostAdText = Label("orbLostAdText", orbLostPop);
        GameObject playAdButton = Ui("playAd", orbLostPop);
        // A scene root, inactive with gravity scale 0; GameScore shows it on game over through
        // objectsToShowOnGameover.
        bottle = Obj("bottle", null, false);
        bottle.With<Rigidbody2D>(r => r.gravityScale = 0f);

        // The game room: bottom wall, wand with the orb as its first child, and the tap hint; the
        // level's layout goes in at sibling index 2.
        gameRoom = Obj("gameRoom");
        // A 20 by 1 collider at y -5.5, two units under the wand, carrying BottomWall.
        bottomWall = Obj("bottomWall", gameRoom).At(0f, -5.5f);
        bottomWall.With<BoxCollider2D>(b => b.size = new Vector2(20f, 1f));
        bottomWall.With<BottomWall>();
        bat = Obj("bat", gameRoom).At(0f, -3.5f, 2.1f);
        bat.With<BoxCollider2D>(b => b.size = new Vector2(2f, 0.5f));
        // The orb starts as the wand's child 0.6 above it, so it follows the wand's transform
        // while it stays parented.
        orb = Sprite("orb", bat, "orb").At(0f, 0.6f);
        orb.tag = "mainBall";
        orb.With<CircleCollider2D>(c => c.radius = 0.2f);
        orb.With<Rigidbody2D>(r => r.gravityScale = 0f);
        Obj("glow", orb).With<FixRotation>();
        Obj("trail", orb);
        GameObject aura = Obj("aura", orb, false);
        Obj("hopeArrow", orb, false);
        // The same 0.6 offset under the wand as the orb's start, passed to GameOver as
        // orbRebirthPos.
        GameObject rebirthPos = Obj("orbRebirthPos", bat).At(0f, 0.6f);
        taptap = Obj("taptap", gameRoom);
        handTapGameRoom = Obj("handTapGameRoom", gameRoom, false);
        batOverlay = Obj("batOverlay", bat);
        batOverlay.With<Animator>();

        // Power buttons: fire and arcane open their bars; the three main powers take the name of
        // the power that PowerBar picks for them.
        GameObject powers = Obj("powers", hud);
        fireButton = Sprite("fire", powers, "fire").At(-2.5f, -4.6f);
        fireButton.With<CircleCollider2D>(c => c.radius = 0.4f);
        arcaneButton = Sprite("arcane", powers, "arcane").At(2.5f, -4.6f);
        arcaneButton.With<CircleCollider2D>(c => c.radius = 0.4f);
        // The three bars stack at y -6, -7 and -8 under powers, each inactive from Bar.
        fireBar = Bar("fireBar", powers, FirePowerNames).At(0f, -6f);
        arcaneBar = Bar("arcaneBar", powers, ArcanePowerNames).At(0f, -7f);
        blackBar = Bar("blackBar", powers, BlackPowerNames).At(0f, -8f);
        mainPowerOrb = Obj("mainPowerOrb", powers);
        // Index i names the sprite power0, power1 or power2 and takes the i-th x: power0 at -3.5,
        // power1 at 3.5, power2 in the centre at 0, all at y -2.2.
        GameObject[] powersMain = new[] { -3.5f, 3.5f, 0f }.Select((x, i) => Sprite("power" + i, mainPowerOrb, "power").At(x, -2.2f)).ToArray();
        foreach (GameObject p in powersMain) p.With<CircleCollider2D>(c => c.radius = 0.4f);
        // PowerBar gets all three bars in fire, arcane, black order, while BatScript below gets
        // only the fire and arcane bars.
        mainPowerOrb.With<PowerBar>(p => { p.powerBars = new[] { fireBar, arcaneBar, blackBar }; p.powersMain = powersMain; });

        GameObject crash = Prefab("wandCrash");
        bat.With<BatScript>(b =>
        {
            b.hideOnStartGame = new[] { startCanvas };
            b.gameRoom = gameRoom;
            // Made inside the setter under the HUD; no scene field holds it.
            b.letterBag = Obj("letterBag", hud);
            b.batOerlay = batOverlay;
            b.wandCrashPart = crash;
            b.wandHealthFill = wandHealthFill;
            b.powerBars = new[] { fireBar, arcaneBar };
            b.orbAura = aura;
        });
        gameRoom.With<GameRoom>(g => g.taptap = taptap);

        // Orb confirm, loading screen, shop, rewards, Facebook panel and the level map.
        loadingScreen = Ui("loadingScreen", null, false);
        loadFill = Ui("loadFill", loadingScreen);
        loadFill.With<Image>(i => i.fillAmount = 0f);
        tipText = Label("tip", loadingScreen);
        loadingScreen.With<LoadingScreen>(l => { l.loadFill = loadFill; l.tipText = tipText; });
        BuildOrbConfirm();

        // One object carries most game components, added in the order of these With calls, with
        // BrickScript added from BuildBricks between Ftue and GameScore.
        manager = Obj("GameManager");
        manager.With<GameManager>(g =>
        {
            g.ball = orb;
            g.titleText = Label("title", startCanvas);
            g.fireGlyhAmt = fireAmt;
            g.arcaneGlyhAmt = arcaneAmt;
            g.blackGlyhAmt = blackAmt;
            g.mainCamMaterial = new Material();
            g.confirmOrb = confirmOrb;
        });
        manager.With<Challenge>(c => c.wordBagPrefab = new GameObject[0]);
        manager.With<Goals>();
        manager.With<WordCanvas>();
        manager.With<DisplayStats>(d => { d.coinsText = coinsText; d.heartsText = heartsText; });
        manager.With<Ftue>(f => { f.handTapHome = handTapHome; f.handTapGameRoom = handTapGameRoom; });
        BuildBricks();
        manager.With<GameScore>(g =>
        {
            g.objectsToHideOnGameover = new[] { hud };
            g.objectsToShowOnGameover = new[] { bottle };
            g.multiplierText = Label("multiplier", levelClearedPanel);
            g.levelFailedPanel = levelFailedPanel;
            g.levelClearedPanel = levelClearedPanel;
            g.coinText = coinText;
            g.wordMeaning = wordObject;
            g.bottle = bottle;
            g.gameRoomOverlayCanvas = overlay;
            g.didntCatchLetter = didntCatchLetter;
            g.orbLostPop = orbLostPop;
            g.purpleStar = purpleStar;
            g.goalFailed = goalFailed;
            g.purplestarTxt = purplestarTxt;
        });
        BuildShopAndRewards();
        BuildLevelMap();
        manager.With<GameOver>(g =>
        {
            g.solvedWord = solvedWord;
            g.solvedWordMeaning = solvedWordMeaning;
            // The gameRoomOverlay canvas becomes gameOverCanvas and the HUD becomes overlayCanvas.
            g.gameOverCanvas = overlay;
            g.overlayCanvas = hud;
            g.levelMapCanvas = levelMapCanvas;
            g.orblostObj = orbLostPop;
            g.orbRebirthPos = rebirthPos;
            g.mainBat = bat;
            g.orbLostPopAdNotLoaded = orbLostAdText;
            g.playAdButton = playAdButton;
            g.wordObject = wordObject;
        });

        // Effects that the game's prefabs and panels carry.
        firePowers = Obj("firePowers", hud, false);
        blackPowers = Obj("blackPowers", hud, false);
        // Each group hides the other and shows its own bar: fire shows fireBar, black shows
        // blackBar; both start inactive under the HUD.
        firePowers.With<FirePowers>(f => { f.objToHide = new[] { blackPowers }; f.objToShow = new[] { fireBar }; });
        blackPowers.With<BlackPowers>(b => { b.objToHide = new[] { firePowers }; b.objToShow = new[] { blackBar }; });
        fog = Obj("fog", gameRoom);
        fog.With<Fog>();
        lightning = Prefab("lightning", l => l.With<LigteningInactivate>());
        lifeDrainAura = Prefab("lifeDrainAura", l => l.With<LifeDrainAura>());
    }

    /// <summary>
    /// Builds the goal popup and the no-more-levels notice under the HUD, then adds BrickScript to
    /// manager with the board layouts, brick sprites and brick prefabs. Program checks
    /// nomoreLevels.activeSelf after the first step to decide whether a round can be played.
    /// </summary>
    void BuildBricks()
    {
        // Starts inactive under the HUD with GoalPopUp and two labels; Play.WaitForGoal runs the
        // host 4.5 seconds for it.
        goalObj = Ui("goalPopUp", hud, false);
        goalObj.With<GoalPopUp>();
        goalText = Label("goalText", goalObj);
        goalDifText = Label("goalDifficulty", goalObj);
        nomoreLevels = Ui("noMoreLevels", hud, false);
        // Layout prefabs in the same order as the designer's: index 0 has 77 cells, index 1 has
        // 71.
        GameObject layout77 = Host.Prefab(() => Layout(77)), layout71 = Host.Prefab(() => Layout(71));
        manager.With<BrickScript>(b =>
        {
            b.gameRoom = gameRoom;
            b.brickLayoutPrefabs = new[] { layout77, layout71 };
            b.nomoreLevels = nomoreLevels;
            b.letterBrick = Art("letter");
            b.regularBrick = Art("regular");
            b.steelBrick = Art("steel");
            b.glassBrick = Art("glass");
            b.arcaneBrick = Art("arcaneDecoySprite");
            // The fire brick uses the split1 sprite, the one the designer shows as its split
            // brick.
            b.fireBrick = Art("split1");
            b.blackBrick = Art("blackDecoySprite");
            b.leftUpBrick = Art("leftup");
            b.leftDownBrick = Art("leftdown");
            b.rightUpBrick = Art("rightup");
            b.rightDownBrick = Art("rightdown");
            b.invisibleLeftDownBrick = Art("invisibleleftdown");
            b.attackingBatPrefab = Prefab("attackingBat");
            b.letterPart = Prefab("letterPart");
            // Enumerable.Range('A', 26) counts from the code of A, 65, to 90, so index 0 holds the
            // sprite A and index 25 the sprite Z.
            b.letterSprites = Art(Enumerable.Range('A', 26).Select(c => ((char)c).ToString()).ToArray());
            // The invisible block has only a collider, with no sprite, rigidbody or
            // TriggerLetterBrick, unlike the three bricks after it.
            b.nonPowerUpPrefabs = new[]
            {
                Prefab("invisibleBlock", p => p.With<BoxCollider2D>()),
                Brick("regular"), Brick("steel"), Brick("letterBrick")
            };
            b.arcanePowerUpPrefabs = ArcanePowerNames.Select(n => Brick(n)).ToArray();
            b.blackPowerUpPrefabs = BlackPowerNames.Select(n => Brick(n)).ToArray();
            // The fire power-ups are two bricks, splitpower and mirrorpower, not the five fire
            // power names.
            b.firePowerUpPrefabs = new[] { Brick("splitpower"), Brick("mirrorpower") };
            b.sliceBirckDecoyPrefabs = new[] { "leftup", "leftdown", "rightup", "rightdown" }.Select(n => Brick(n)).ToArray();
            b.invisibleBrickPrefabs = new[] { Brick("invisible") };
            b.goalObj = goalObj;
            b.goalText = goalText;
            b.goalDifText = goalDifText;
            b.puzzleLvltxt = puzzleLvlText;
        });
    }

    /// <summary>
    /// Builds the inactive orb picker: a viewport whose content holds three orbs, plus an orb name
    /// label, an OK button and the selected orb, all handed to OrbScrollContent.
    /// </summary>
    void BuildOrbConfirm()
    {
        // A screen-space canvas: its centre stands at the screen's centre in world space.
        confirmOrb = Ui("confirmOrb", null, false).At(Screen.width / 2f, Screen.height / 2f);
        GameObject viewPort = Ui("viewPort", confirmOrb);
        orbContent = Ui("content", viewPort);
        for (int i = 0; i < 3; i++)
        {
            // Orbs sit 300 apart along x: orb0 at 0, orb1 at 300, orb2 at 600; each gets its own
            // sprite, an inactive highlight and an active lock.
            GameObject o = Ui("orb" + i, orbContent).At(i * 300f, 0f);
            o.With<SpriteRenderer>(r => r.sprite = Art("orb" + i));
            Ui("highlight", o, false);
            Ui("lock", o);
        }
        orbName = Label("orbName", confirmOrb);
        orbOkBtn = Ui("ok", confirmOrb);
        orbOkBtn.With<Button>();
        Label("okText", orbOkBtn);
        selectedOrb = Ui("selectedOrb", confirmOrb);
        selectedOrb.With<SpriteRenderer>();
        confirmOrb.With<OrbScrollContent>(o =>
        {
            // The orbs list starts empty; here the orbs appear only as children of contentPanel.
            o.orbs = new List<Transform>();
            o.contentPanel = orbContent;
            o.centerOfViewPort = Ui("centre", viewPort);
            o.viewPort = viewPort;
            o.orbName = orbName;
            o.orbOkBtn = orbOkBtn;
            o.selectedOrb = selectedOrb;
        });
    }

    /// <summary>
    /// Builds the shop with its glyph buttons and unlock progress, the unlock and rank popups, the
    /// heart purchase popup and the Facebook panel, and wires each to its component.
    /// </summary>
    void BuildShopAndRewards()
    {
        shop = Ui("shop", persistentCanvas);
        fireGlyph = GlyphButton("fireGlyph", shop);
        arcaneGlyph = GlyphButton("arcaneGlyph", shop);
        blackGlyph = GlyphButton("blackGlyph", shop);
        confText = Label("confirm", shop);
        nextUnlockable = Label("nextUnlock", shop);
        nextUnlockFill = Ui("nextUnlockFill", shop);
        nextUnlockFill.With<Image>(i => i.fillAmount = 0f);
        shop.With<GlyphScript>(g =>
        {
            g.fireGlphImage = fireGlyph;
            g.arcaneGlphImage = arcaneGlyph;
            g.blackGlphImage = blackGlyph;
            g.lockImage = Art("lock");
            g.confText = confText;
            // These prefabs are bare named objects from Scene.Prefab, separate from the Brick
            // prefabs of the same names in BuildBricks.
            g.firePrefabs = FirePowerNames.Select(n => Prefab(n)).ToArray();
            g.arcanePrefabs = ArcanePowerNames.Select(n => Prefab(n)).ToArray();
            g.blackPrefabs = BlackPowerNames.Select(n => Prefab(n)).ToArray();
            g.nextUnlockable = nextUnlockable;
            g.nextUnlockFill = nextUnlockFill;
        });

        informPopup = Ui("unlockPop", persistentCanvas, false);
        GameObject unlockImage = Ui("unlockImage", informPopup);
        unlockImage.With<Image>();
        unlockHeader = Label("unlockHeader", informPopup);
        unlockText = Label("unlockText", informPopup);
        ranks = Ui("ranks", persistentCanvas);
        // An active rank entry with an image and title and score labels, used by InformPlayer as
        // rankAndTitlePrefab.
        rankTemplate = Ui("rank", ranks);
        rankTemplate.With<Image>();
        Label("title", rankTemplate);
        Label("score", rankTemplate);
        persistentCanvas.With<InformPlayer>(p =>
        {
            p.informPlayer = informPopup;
            p.unlockImage = unlockImage;
            p.unlockHeader = unlockHeader;
            p.unlockText = unlockText;
            p.unlockImagesSprite = Art("fire", "split", "arcane", "mirror", "black", "lifedrain", "orbofhope");
            p.rankAndTitlePrefab = rankTemplate;
            // Twenty rank sprites: index i holds the sprite named rank plus i, from rank0 to
            // rank19.
            p.rankImages = Enumerable.Range(0, 20).Select(i => Art("rank" + i)).ToArray();
            p.glyphOutPromt = glyphOutPrompts;
        });

        buyHeartPop = Ui("buyHeartPop", persistentCanvas, false);
        // The popup starts inactive and is also handed to its own BuyHeart; of its four parts only
        // freeCoins starts active.
        buyHeartPop.With<BuyHeart>(b =>
        {
            b.full = Ui("full", buyHeartPop, false);
            b.buy = Ui("buy", buyHeartPop, false);
            b.noCoins = Ui("noCoins", buyHeartPop, false);
            b.buyHeartPop = buyHeartPop;
            b.freeCoins = Ui("freeCoins", buyHeartPop);
        });

        fbookPanel = Ui("fbookPanel", null);
        fbMainWindow = Ui("fbWindow", fbookPanel, false);
        fbookPanel.With<FbookPanel>(f =>
        {
            f.titleText = Label("fbTitle", fbMainWindow);
            f.mainWindow = fbMainWindow;
            f.startCanvas = startCanvas;
            f.persistentCanvas = persistentCanvas;
            // Each button is an Image with an icon Image child; the array maps index 0 to
            // requestBtn through index 3 to settingsBtn.
            GameObject[] buttons = new[] { "request", "reqLife", "reqCoin", "settings" }.Select(n =>
            {
                GameObject b = Ui(n + "Btn", fbMainWindow);
                b.With<Image>();
                Ui("icon", b).With<Image>();
                return b;
            }).ToArray();
            f.requestBtn = buttons[0];
            f.reqLifeBtn = buttons[1];
            f.reqCoinBtn = buttons[2];
            f.settingsBtn = buttons[3];
            f.requestWindow = Ui("requestWindow", fbMainWindow);
            f.lifeWindow = Ui("lifeWindow", fbMainWindow, false);
            f.coinWindow = Ui("coinWindow", fbMainWindow, false);
            f.settingsWindow = Ui("settingsWindow", fbMainWindow, false);
        });
    }

    /// <summary>
    /// Builds the inactive level map: a scroll view with twenty level spots in four sections, the
    /// level popup with its play and replay buttons, the skip and chest widgets, and planet and pin
    /// prefabs, all handed to LevelMap.
    /// </summary>
    void BuildLevelMap()
    {
        levelMapCanvas = Ui("levelMapCanvas", null, false);
        GameObject scrollView = Ui("scrollView", levelMapCanvas);
        GameObject viewPort = Ui("viewPort", scrollView);
        content = Ui("content", viewPort);
        // Four sections of five level spots each; the content lists them last section first.
        for (int section = 3; section >= 0; section--)
        {
            // Section s sits at y = s * 1000, so section 0 is at 0 and section 3 at 3000, while
            // content's first child is section 3.
            GameObject part = Ui("section" + section, content).At(0f, section * 1000f);
            GameObject spots = Ui("spots", part);
            for (int i = 0; i < 5; i++)
            {
                // Spot i of section s is level s * 5 + i + 1, at x -100 for even i and 100 for odd
                // i, and y = i * 200. Level 7 is section 1, i = 1: x 100, y 200 inside a section
                // at y 1000.
                GameObject spot = Ui("level" + (section * 5 + i + 1), spots).At((i % 2) * 200f - 100f, i * 200f);
                Ui("dot", spot);
            }
        }
        levelMapPop = Ui("levelMapPop", levelMapCanvas);
        // Children of levelMapPop come in the order close, replay, play, so play is child 2, the
        // index Program reads; the levelText label added in the LevelMap setter becomes child 3.
        Ui("close", levelMapPop);
        GameObject replay = Ui("replay", levelMapPop, false);
        Label("replayText", replay);
        GameObject play = Ui("play", levelMapPop, false);
        Label("playText", play);
        playPops = Ui("playPops", levelMapCanvas, false);
        criteriaNotmetObj = Ui("criteriaNotMet", levelMapCanvas, false);
        criteriaNotmetTxt = Label("criteriaText", criteriaNotmetObj);
        coinToSkipText = Label("coinToSkip", criteriaNotmetObj);
        skipBtns = Ui("skipButtons", criteriaNotmetObj, false);
        getcoinsBtn = Ui("getCoins", criteriaNotmetObj, false);
        chestFill = Ui("chestFill", levelMapCanvas);
        chestFill.With<Image>();
        Label("chestText", chestFill);
        starEffect = Ui("starEffect", levelMapCanvas, false);
        GameObject planet = Host.Prefab(() =>
        {
            GameObject p = Ui("planet", null);
            Ui("stars", p);
            // GetChild(0) is the stars object made on the line before, so starFill sits inside
            // stars.
            Ui("starFill", p.transform.GetChild(0).gameObject).With<Image>();
            Label("score", p);
            Label("level", p);
            return p;
        });
        GameObject pin = Host.Prefab(() => { GameObject p = Ui("pin", null); Ui("pinHead", p, false); return p; });
        levelMapCanvas.With<LevelMap>(m =>
        {
            m.content = content;
            m.viewPort = viewPort;
            m.levelPrefab = planet;
            m.levelMapReplay = Art("replay");
            m.levelMapPlay = Art("play");
            m.hideonLevelMap = new[] { hud };
            m.pinPrefab = pin;
            m.levelMapPop = levelMapPop;
            m.levelmapLevelText = Label("levelText", levelMapPop);
            m.playPops = playPops;
            m.scrollView = scrollView;
            m.chestFill = chestFill;
            m.onchestClickTxt = Label("chestClick", levelMapCanvas);
            m.criteriaNotmetObj = criteriaNotmetObj;
            m.criteriaNotmetTxt = criteriaNotmetTxt;
            m.purpleStarCount = Label("purpleStars", levelMapCanvas);
            m.coinToSkipText = coinToSkipText;
            m.skipBtns = skipBtns;
            m.getcoinsBtn = getcoinsBtn;
        });
        levelMapCanvas.With<MapGoodies>(g => g.starEffect = starEffect);
    }
}
