// The level "SampleScene", written as code: what the scene file holds (objects, components, the
// values it sets). Layout along x (world units; the ground's top is y = 0, the player's feet stand on it):
//   x = -41..-40 left wall
//   x = -26  melee monster (wakes when the player is within 8, so from x = -18; then chases)
//   x = -17  flower turret, rooted (kinematic, the player walks through it; shoots while the player is within 12, so from x = -5)
//   x = -3   start tree (Sakura, tag Enemy: lockable, only blossoms)
//   x =  0   player start (centre y = 0.5); the guide's panel is on screen at the start
//   x =  5   climbing pillar, hanging from y = 2 up to 10 (walk under it; jump, then push into it to climb);
//            thorns on its left face at y = 6.25..7.75, turned 90 degrees (they push the player to -x)
//   x = 12   save tree (Savepoint) = Retrybu.saveposition (12, 1)
//   x = 18   arena gate: a wall hanging from y = 2.5 up (the player walks under it, the boss cannot pass)
//   x = 30   boss (centre y = 5.5, body y 0..5; wakes when the player is at x 21..33)
//   x = 40..41 right wall
// Ground is on layer 8 ("Ground"), the player on layer 9 ("Player").
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.VFX;
using static SceneKit;

/// <summary>
/// Holds the layer numbers and station x values that Build and its helpers place objects by, so the
/// save position and the tree, pillar and boss placements each derive from one number.
/// </summary>
public static class LevelScene
{
    public const int GroundLayer = 8;
    public const int PlayerLayer = 9;
    public const float MonsterX = -26f, FlowerX = -17f, StartTreeX = -3f, PillarX = 5f, SaveTreeX = 12f, GateX = 18f, BossX = 30f;

    public static void Build()
    {
        // A mask with only bit 8 set, 1 << 8 = 256; the player's mask below has bit 9, 512.
        LayerMask ground = 1 << GroundLayer;
        LayerMask playerMask = 1 << PlayerLayer;

        // --- prefabs (kept out of the scene; Instantiate clones them) ---
        GameObject bustFab = Prefab("Busteffect", "busteffect");
        // Add sets each named field through Set, which matches names exactly, including private
        // fields and those declared in base types; a misspelt or renamed field throws
        // MissingFieldException while the scene builds.
        Add<Busteffect>(bustFab, ("alpha", 1f));
        GameObject atkFab = Prefab("ATKEffect", "atkeffect");
        // Clip gives six blank frames, atkeffect_0 to atkeffect_5, and the renderer field points
        // at the one that Prefab's Sprite call added to this object.
        Add<ATKEffanime>(atkFab, ("frames", Clip("atkeffect", 6)), ("_spriteRenderer", atkFab.GetComponent<SpriteRenderer>()), ("alpha", 1f));
        GameObject ballFab = Prefab("BALLeffect", "balleffect");
        GameObject dustFab = Prefab("Dusteffect", "dusteffect");
        GameObject dmgFab = Prefab("DamagedEffect", "damagedeffect");
        Add<EnemyATKEffAnime>(dmgFab, ("frames", Clip("damagedeffect", 7)), ("_spriteRenderer", dmgFab.GetComponent<SpriteRenderer>()));
        GameObject dmgBallFab = Prefab("DamagedBALLeff", "damagedballeff");

        // The seed projectile: a dynamic body with no gravity and a solid circle of radius 0.2,
        // handed to Objectpool as Tanefab.
        GameObject taneFab = Prefab("Tane", "tane");
        taneFab.tag = "Tane";
        Body(taneFab, RigidbodyType2D.Dynamic, 0f);
        taneFab.AddComponent<CircleCollider2D>().radius = 0.2f;
        Add<Tane>(taneFab);

        GameObject hpBarFab = Prefab("EnemyHPbar", "enemyhpbar");
        hpBarFab.GetComponent<SpriteRenderer>().size = new Vector2(25f, 2f);
        Add<EnemyHPbar>(hpBarFab);

        GameObject monsterSwordFab = Prefab("MonsterSword", "monstersword");
        // Attack hitboxes are triggers, so they report overlaps without pushing the bodies they
        // touch.
        Box(monsterSwordFab, 3f, 2f, true);
        Add<Monstercolli>(monsterSwordFab);

        GameObject swordflFab = Prefab("Swordfl", "swordfl");
        // No gravity, so physics does not bend a thrown sword's path downward.
        Body(swordflFab, RigidbodyType2D.Dynamic, 0f);
        Box(swordflFab, 1f, 0.4f, true);
        Add<R_skillATK>(swordflFab, ("Busteffectfab", bustFab), ("ATKEffectfab", atkFab), ("Dustffectfab", dustFab), ("Ground", ground));
        Add<FreezeSwordsana>(swordflFab, ("knockbackX", 7f), ("knockbackY", 0f));

        GameObject bossSwordFab = Prefab("BossSword", "bosssword");
        Box(bossSwordFab, 3f, 2f, true);
        // The three boss sword prefabs differ in box size and script; only the cross sets its
        // attack, 70, equal to the boss's BossATK.
        Add<Damage1>(bossSwordFab);
        GameObject rushSwordFab = Prefab("BossRushSword", "bossrushsword");
        Box(rushSwordFab, 4f, 3f, true);
        Add<Damage1>(rushSwordFab);
        GameObject crossFab = Prefab("BossSwordCross", "bosscross");
        Box(crossFab, 3f, 3f, true);
        Add<Damage2>(crossFab, ("MonsterATK", 70f));
        GameObject bustingFab = Prefab("Bossbust", "bossbust");
        Box(bustingFab, 4f, 2f, true);
        Add<Bossbust>(bustingFab, ("frames", Clip("bossbust", 8)), ("_spriteRenderer", bustingFab.GetComponent<SpriteRenderer>()));
        GameObject youwinFab = Prefab("Youwin", "youwin");
        GameObject vfxFab = Prefab("VFXeffect", "vfxeffect");

        // --- managers ---
        Add<Dataall>(Obj("Dataall"), ("Levelall", 1), ("Diff", 1));
        // These numbers repeat values set directly on the enemies and thorns below (MonsterHP 291,
        // FlowerHP 200, BossHP 1660, BossATK 70, BossATKCD 1.75, ThornsATK 31), so a balance
        // change must be made in both places to keep them equal.
        Add<Onedata>(Obj("Onedata"), ("MonsterHP", 291), ("MonsterATK", 50), ("FlowerHP", 200), ("FlowerATK", 28),
            ("BossHP", 1660), ("BossATK", 70), ("BossDash", 2f), ("BossDashtime", 1f), ("BossATKCD", 1.75f), ("Bosshold", 24),
            ("ThornsATK", 31), ("Tanestartspeed", 12f), ("Tanestartcd", 1.5f), ("Tanespeed", 22f), ("Tanecd", 2.5f));
        Add<Animeframs>(Obj("Animeframs"));
        Add<Objectpool>(Obj("Objectpool"), ("Busteffectfab", bustFab), ("ATKEffectfab", atkFab), ("BALLeffectfab", ballFab),
            ("Dustffectfab", dustFab), ("Tanefab", taneFab), ("DamagedEffectfab", dmgFab), ("DamagedBALLefffab", dmgBallFab));
        Add<BGMplayer>(Obj("BGMplayer"));
        // Created here but given its ESCSTOP component only once the pause panel it points at
        // exists.
        GameObject escMgr = Obj("ESCSTOP");
        Add<SeTime>(Obj("SeTime"));

        // --- HUD and panels (screen space) ---
        Transform hud = Ui("HUD", null).transform;
        GameObject hp = Img("HP", hud, 0f, 0f, 200f, 90f);
        Add<HP>(hp, ("hpFill", hp.GetComponent<Image>()));
        GameObject hp2 = Img("HPtwo", hud, 0f, 0f, 200f, 78f);
        Add<HPtwo>(hp2, ("hpFill", hp2.GetComponent<Image>()));
        GameObject chp = Label("CHP", hud);
        Add<CHP>(chp, ("hpText", chp.GetComponent<TextMeshProUGUI>()));
        GameObject maxHp = Label("MaxHP", hud);
        Add<MaxHP>(maxHp, ("hpText", maxHp.GetComponent<TextMeshProUGUI>()));
        GameObject stamina = Img("Stamina", hud, 0f, 0f, 186f, 12f);
        Add<Stamina>(stamina, ("StaminaUI", stamina.GetComponent<Image>()));
        // Mesh places objects in world coordinates, so StaminaShake sits at (960, 80) despite its
        // HUD parent, and Staminanaka, its child, starts there too and moves with it.
        GameObject shake = Mesh("StaminaShake", 960f, 80f, hud);
        Add<StaminaShake>(shake);
        Add<Staminanaka>(Mesh("Staminanaka", 960f, 80f, shake.transform));
        // Each icon gets its own named asset, F_skill or R_skill, made by Asset at the end of this
        // class.
        Add<SkillUI>(Img("SkillUI_F", hud, 0f, 0f, 64f, 64f), ("skillSource", Asset<ScriptableObject>("F_skill")));
        Add<SkillUI>(Img("SkillUI_R", hud, 0f, 0f, 64f, 64f), ("skillSource", Asset<ScriptableObject>("R_skill")));

        // The rim and inner boss bars go to BossMOVE and Retrybu; the mask goes to BossATK.
        GameObject bossHPrim = Img("BossHPrim", hud, 0f, 0f, 3100f, 60f);
        GameObject bossHPnaka = Img("BossHPnaka", hud, 0f, 0f, 3080f, 40f);
        GameObject bossHPmask = Img("BossHPmask", hud, 0f, 0f, 3080f, 40f);
        Add<BossHPmask>(bossHPmask);

        // The guide: its panel shows at the start until the last line or SKIP.
        GameObject guide = Ui("Guide", hud);
        TextMeshProUGUI dialogText = Label("DialogText", guide.transform).GetComponent<TextMeshProUGUI>();
        Add<PureCSharpDialogManager>(guide, ("dialogText", dialogText), ("egFont", Asset<TMP_FontAsset>("MainFont_en")),
            ("jpFont", Asset<TMP_FontAsset>("MainFont_ja-JP")), ("zh_TWFont", Asset<TMP_FontAsset>("MainFont_zh-TW")));
        GameObject sachi = Img("Guidersachi", guide.transform, 0f, 0f, 300f, 400f);
        // TextUI is the whole guide panel, and the same component's Skipguide answers the SKIP
        // button.
        Guidersachi guider = Add<Guidersachi>(sachi, ("TextUI", guide));
        Button next = Button(guide.transform, "NextSKIP", "Next");
        next.onClick.AddListener(guide.GetComponent<PureCSharpDialogManager>().OnNextButtonClick);
        Add<NextSKIP>(next.gameObject, ("normalColor", Color.black), ("highlightColor", Color.white));
        Button skip = Button(guide.transform, "SKIP", "Skip");
        skip.onClick.AddListener(guider.Skipguide);
        Add<NextSKIP>(skip.gameObject, ("normalColor", Color.black), ("highlightColor", Color.white));

        // Pause panel (ESCSTOP, Damaged and the buttons show and hide it) and the death sign.
        GameObject escStop = Ui("ESCstop", hud);
        // The death sign goes to both Retrybu and Damaged.
        GameObject youDied = Label("YOUDIED", hud, text: "YOU DIED");
        Add<ESCSTOP>(escMgr, ("ESCstop", escStop));
        Button stopBu = Button(escStop.transform, "StopESCbu", "Continue");
        // Add returns the new component, so its RestartGame is wired in the same statement that
        // creates it.
        stopBu.onClick.AddListener(Add<StopESCbu>(stopBu.gameObject, ("ESCstop", escStop)).RestartGame);
        Button titleBu = Button(escStop.transform, "Titlebu", "Title");
        titleBu.onClick.AddListener(Add<Titlebu>(titleBu.gameObject).Title);
        Button retryBu = Button(escStop.transform, "Retrybu", "Retry");
        // The save position (12, 1) is SaveTreeX at a height of 1.
        Retrybu retry = Add<Retrybu>(retryBu.gameObject, ("saveposition", new Vector2(SaveTreeX, 1f)), ("ESCstop", escStop),
            ("Bossbust", bustingFab), ("YOUDIED", youDied), ("BossHPrim", bossHPrim), ("BossHPnaka", bossHPnaka));
        retryBu.onClick.AddListener(retry.ReloadCurrentScene);
        // The settings panel is the persistent one from the title; its close button comes back to this pause panel.
        GameObject settings = TitleScene.Settings();
        Button configBu = Button(escStop.transform, "Configbu", "Settings");
        Configbu config = Add<Configbu>(configBu.gameObject, ("ESCstop", escStop));
        TitleScene.Open(config, settings);
        configBu.onClick.AddListener(config.ConfigGame);
        // Part searches inactive children too, so ESCbu is found inside the settings panel whether
        // or not it is shown.
        Set(Part(settings, "ESCbu").GetComponent<ESCbu>(), "ESCstop", escStop);

        // --- camera and pointer: Mouseca reads the pointer before the player's scripts act on it ---
        Camera camera = MainCamera(0f, 1.5f);
        GameObject cam = camera.gameObject;
        GameObject lockMark = Sprite("LockRota", 0f, 0f, null, "lock");
        Add<LockRota>(lockMark);
        Add<Mouseca>(cam, ("LockMark", lockMark), ("lockRange", 3f));

        // --- player ---
        GameObject player = Sprite("Player", 0f, 0.5f, null, "stand");
        player.tag = "Player";
        player.layer = PlayerLayer;
        Body(player, RigidbodyType2D.Dynamic, 3f);
        Box(player, 0.6f, 1f, false);
        // A child 0.8 to the right of the player's centre, carrying a 1.6 by 1.2 trigger box.
        GameObject sword = Sprite("Swordsana1", 0.8f, 0.5f, player.transform, "sword");
        Box(sword, 1.6f, 1.2f, true);
        Add<Swordsana1Freeze>(sword);
        // StnadTicks is the declared field's spelling; each tick array has four entries.
        Add<Datasana>(player, ("StnadTicks", new[] { 6, 6, 6, 6 }), ("climbTicks", new[] { 4, 4, 4, 4 }),
            ("REStamina", 2f), ("jumpingStami", 0.5f), ("climbStami", 1f));
        // groundDistance 0.55 reaches just past the 0.5 from the centre to the feet, and
        // wallDistance 0.35 just past the box's half width, 0.3.
        Add<Movesana>(player, ("Ground", ground), ("groundDistance", 0.55f), ("wallDistance", 0.35f));
        Add<Attacksana>(player, ("Sword", sword));
        // Clip lengths set the frame counts: walk has 5 frames here but 6 in Animestand below,
        // which gets its own clip arrays.
        Add<AnimeSANA>(player, ("_spriteRenderer", player.GetComponent<SpriteRenderer>()),
            ("frames", Clip("stand", 4)), ("framesL", Clip("standL", 4)), ("walkFrames", Clip("walk", 5)), ("walkFramesL", Clip("walkL", 5)),
            ("jumpFrames", Clip("jump", 3)), ("jumpENDFrames", Clip("jumpEND", 1)), ("jumpFramesL", Clip("jumpL", 3)),
            ("jumpTwiceFrames", Clip("jumpTwice", 5)), ("jumpTwiceFramesL", Clip("jumpTwiceL", 5)),
            ("ATK", Clip("ATK", 2)), ("ATKL", Clip("ATKL", 2)), ("ATKtwo", Clip("ATKtwo", 1)), ("ATKtwoL", Clip("ATKtwoL", 1)),
            ("ATKthr", Clip("ATKthr", 2)), ("ATKThrL", Clip("ATKThrL", 2)), ("ATKfour", Clip("ATKfour", 1)), ("ATKfourL", Clip("ATKfourL", 1)),
            ("RATK", Clip("RATK", 2)), ("ATKEND", Clip("ATKEND", 2)), ("FskillFrames", Clip("Fskill", 1)), ("FskillFramesL", Clip("FskillL", 1)),
            ("climbFrames", Clip("climb", 4)), ("climbFramesL", Clip("climbL", 4)), ("climbEND", Clip("climbEND", 2)), ("climbENDL", Clip("climbENDL", 2)),
            ("Swup", Clip("Swup", 1)), ("SwupL", Clip("SwupL", 1)), ("Swuptwo", Clip("Swuptwo", 1)), ("SwuptwoL", Clip("SwuptwoL", 1)),
            ("DamagedFrames", Clip("Damaged", 1)), ("DamagedFramesL", Clip("DamagedL", 1)), ("ShiftFrames", Clip("Shift", 2)), ("ShiftFramesL", Clip("ShiftL", 2)));
        Add<Damaged>(player, ("BALLeffectfab", ballFab), ("ESCstop", escStop), ("YOUDIED", youDied));
        Add<F_skill>(player);
        Add<R_skill>(player, ("SwordflPrefab", swordflFab));
        Add<Animestand>(player,
            ("frames", Clip("stand", 4)), ("framesL", Clip("standL", 4)), ("walkFrames", Clip("walk", 6)), ("walkFramesL", Clip("walkL", 6)),
            ("jumpFrames", Clip("jump", 3)), ("jumpFramesL", Clip("jumpL", 3)), ("ATK", Clip("ATK", 2)), ("ATKL", Clip("ATKL", 2)),
            ("ATKtwo", Clip("ATKtwo", 1)), ("ATKtwoL", Clip("ATKtwoL", 1)), ("ATKThr", Clip("ATKthr", 2)), ("ATKThrL", Clip("ATKThrL", 2)),
            ("ATKsix", Clip("ATKsix", 1)), ("ATKsixL", Clip("ATKsixL", 1)), ("jumpTwiceFrames", Clip("jumpTwice", 5)), ("jumpTwiceFramesL", Clip("jumpTwiceL", 5)),
            ("climbFrames", Clip("climb", 4)), ("climbFramesL", Clip("climbL", 4)), ("Swup", Clip("Swup", 1)), ("SwupL", Clip("SwupL", 1)),
            ("Swuptwo", Clip("Swuptwo", 1)), ("SwuptwoL", Clip("SwuptwoL", 1)));
        // Mesh positions are world positions, so these two children sit at the player's starting
        // centre, (0, 0.5).
        GameObject summon = Mesh("SummonSwordEffe", 0f, 0.5f, player.transform);
        summon.AddComponent<VisualEffect>();
        Add<SummonSwordEffe>(summon);
        Add<Swup>(Mesh("Swup", 0f, 0.5f, player.transform));

        // Playercol is a separate root object; it reaches the player only through its child field,
        // not through the hierarchy.
        Add<Playercol>(Obj("Playercol", 0f, 0.5f), ("child", player.transform));
        Add<Soto>(Mesh("Soto", -0.9f, 0.75f, null), ("target", player.transform));

        // --- the camera follows the player ---
        Add<Cameracol>(cam, ("target", player.transform), ("offset", new Vector3(0f, 1f, -10f)));

        // --- the level's stations ---
        Tree<Sakura>("Sakura", StartTreeX);
        Tree<Savepoint>("Savepoint", SaveTreeX);

        // The centre is (4.25, 7); turned 90 degrees, the 1.5 by 0.5 box spans y 6.25..7.75 and x
        // 4..4.5, flat against the pillar's left face at 4.5.
        GameObject thorns = Sprite("Thorns", PillarX - 0.75f, 7f, null, "thorns");
        thorns.transform.rotation = Quaternion.Euler(0f, 0f, 90f);
        Box(thorns, 1.5f, 0.5f, true);
        Add<Thorns>(thorns, ("cooldownTime", 3f), ("knockbackForce", 8f), ("damagedfloats", 0.5f), ("ThornsATK", 31));

        // A centre at y 1 with a solid box 2 tall rests its bottom on the ground at y 0, and
        // gravity scale 1 keeps it there.
        GameObject monster = Sprite("Monster", MonsterX, 1f, null, "monster");
        monster.tag = "Enemy";
        Body(monster, RigidbodyType2D.Dynamic, 1f);
        Box(monster, 1.5f, 2f, false);
        Add<Monsteranime>(monster, ("frames", Clip("monster", 4)), ("MoveATK", Clip("monsterwalk", 4)),
            ("framesATK", Clip("monsteratk", 2)), ("framesATKend", Clip("monsteratkend", 1)));
        Add<Monstermove>(monster, ("moveSpeed", 3f), ("detectRange", 8f), ("ATKrange", 2.5f));
        Add<Monsterattack>(monster, ("SwordPrefab", monsterSwordFab), ("HPbar", hpBarFab), ("ATKdistance", 1.5f), ("Ydistance", 0f),
            ("MonsterHP", 291f), ("MaxHP", 291f), ("MonsterATK", 50f));

        // Built with Obj, not Sprite, so the object itself draws nothing; its picture is the
        // FlowerSprite child at the same place.
        GameObject flower = Obj("Flower", FlowerX, 0.75f, tag: "Enemy");
        Body(flower, RigidbodyType2D.Kinematic, 0f);
        Box(flower, 1f, 1.5f, true);
        Add<ATK_flower>(flower, ("HPbar", hpBarFab), ("range", 12f), ("shootOffset", 1.2f), ("MonsterHP", 200f), ("MaxHP", 200f));
        Add<MOVE_flower>(flower);
        Add<Flower>(Sprite("FlowerSprite", FlowerX, 0.75f, flower.transform, "flower"));

        // --- boss: the centre is high (its swords spawn Ydistance 5 below it), the body reaches down to the ground ---
        GameObject boss = Sprite("Boss", BossX, 5.5f, null, "boss");
        boss.tag = "Enemy";
        Body(boss, RigidbodyType2D.Dynamic, 1f);
        // The trigger body box has offset -3, which puts its centre at y 2.5, so its height of 5
        // spans y 0..5.
        BoxCollider2D bossBody = Box(boss, 2f, 5f, true);
        bossBody.offset = new Vector2(0f, -3f);
        // The feet box, centred at y 0.25 and 0.5 tall, spans y 0..0.5; it is the boss's only
        // solid box, so it is what stands on the ground.
        BoxCollider2D bossFeet = Box(boss, 2f, 0.5f, false);
        bossFeet.offset = new Vector2(0f, -5.25f);
        Add<Bosscollider>(boss);
        Add<BossAnime>(boss, ("_spriteRenderer", boss.GetComponent<SpriteRenderer>()), ("frames", Clip("boss", 1)), ("walkFrames", Clip("bosswalk", 3)),
            ("startatkFrames", Clip("bossstartatk", 2)), ("stopmoveFrames", Clip("bossstopmove", 1)), ("ATK", Clip("bossATK", 1)),
            ("ATK23", Clip("bossATK23", 2)), ("ATKbust", Clip("bossATKbust", 1)), ("rust0", Clip("bossrust0", 1)), ("rust12", Clip("bossrust12", 2)));
        Add<BossMOVE>(boss, ("Ground", ground), ("Player", playerMask), ("BossHPrim", bossHPrim), ("BossHPnaka", bossHPnaka), ("ATKCDTime", 1.75f));
        Add<BossATK>(boss, ("BossHPmask", bossHPmask), ("RushSwordPrefab", rushSwordFab), ("SwordPrefab", bossSwordFab),
            ("SwordPrefabcross", crossFab), ("SwordPrefabbusting", bustingFab), ("Youwin", youwinFab), ("MonsterHP", 1660f), ("MonstermaxHP", 1660f), ("MonsterATK", 70f));
        // These effect meshes are boss children placed in world coordinates at (30, 1), low on the
        // boss's body, and they move with it.
        Add<BossF_0>(Mesh("BossF_0", BossX, 1f, boss.transform));
        Add<BossF_1>(Mesh("BossF_1", BossX, 1f, boss.transform));
        Add<BossF_2>(Mesh("BossF_2", BossX, 1f, boss.transform));
        Add<BossF_3>(Mesh("BossF_3", BossX, 1f, boss.transform));
        Add<Rust_0>(Mesh("Rust_0", BossX, 1f, boss.transform));
        Add<Bustart_0>(Mesh("Bustart_0", BossX, 1f, boss.transform));
        // Retrybu was created earlier with the pause panel, so its Boss field can only be set now
        // that the boss exists.
        Set(retry, "Boss", boss);

        // --- scene effects ---
        Add<Godrays>(Mesh("Godrays", -10f, 6f, null));
        Add<Godrays>(Mesh("Godrays", 10f, 6f, null));
        Add<Yuka_one>(Mesh("Yuka_one", 0f, -0.5f, null), ("targetCamera", camera));
        Add<Sakuraleaf>(Sprite("Sakuraleaf", StartTreeX, 3f, null, "sakuraleaf"), ("frames", Clip("sakuraleaf", 6)));
        Add<Sakuraleaf>(Sprite("Sakuraleaf", SaveTreeX, 3f, null, "sakuraleaf"), ("frames", Clip("sakuraleaf", 6)));
        Add<LockRotation>(Sprite("LockRotation", SaveTreeX, 1.5f, null, "lockrotation"));
        Add<VFXeff>(Obj("VFXeff", 0f, 0.5f), ("effectPrefab", vfxFab));
        Add<ChangeAlpha>(Sprite("ChangeAlpha", 0f, 4f, null, "fog"), ("alpha", 0.5f));
        Add<DestroyEasy>(Sprite("DestroyEasy", -20f, 8f, null, "rockeasy"));
        Add<DestroyNor>(Sprite("DestroyNor", 24f, 8f, null, "rocknor"));

        // --- walls, then the ground (layer Ground) ---
        Solid("LeftWall", -40.5f, 5f, 1f, 12f);
        Solid("Pillar", PillarX, 6f, 1f, 8f);
        Solid("ArenaGate", GateX, 7.5f, 1f, 10f);
        Solid("RightWall", 40.5f, 5f, 1f, 12f);
        Solid("Ground", 0f, -0.5f, 84f, 1f);

        // Hidden until shown.
        escStop.SetActive(false);
        youDied.SetActive(false);
    }

    // A tree that the sword can hit and Mouseca can lock (tag Enemy), with its two blossom layers.
    static void Tree<T>(string name, float x) where T : Component
    {
        GameObject tree = Sprite(name, x, 1.5f, null, "sakura");
        tree.tag = "Enemy";
        Body(tree, RigidbodyType2D.Kinematic, 0f);
        Box(tree, 2f, 3f, true);
        Add<Sakuramove>(tree);
        Sakurabk bk = Add<Sakurabk>(Sprite("Sakurabk", x, 1.5f, tree.transform, "sakurabk"), ("frames", Clip("sakurabk", 6)));
        Sakurafr fr = Add<Sakurafr>(Sprite("Sakurafr", x, 1.5f, tree.transform, "sakurafr"), ("frames", Clip("sakurafr", 6)));
        Add<T>(tree, ("mySpecificBk", bk), ("mySpecificFR", fr));
    }

    static GameObject Prefab(string name, string clip)
    {
        return Engine.MakePrefab(Sprite(name, 0f, 0f, null, clip));
    }

    // An object showing the first frame of the clip CLIP (a blank sprite named CLIP_0).
    static GameObject Sprite(string name, float x, float y, Transform parent, string clip)
    {
        GameObject go = Obj(name, x, y, parent);
        go.AddComponent<SpriteRenderer>().sprite = UnityEngine.Sprite.Blank(clip + "_0");
        return go;
    }

    // A mesh drawn with its own material (shader effects: flashes, bars, rays).
    static GameObject Mesh(string name, float x, float y, Transform parent)
    {
        // Obj sets the world position after parenting, so x and y here are world coordinates even
        // under a parent; Ui and Img instead place children relative to the parent.
        GameObject go = Obj(name, x, y, parent);
        go.AddComponent<MeshRenderer>();
        return go;
    }

    static void Body(GameObject go, RigidbodyType2D type, float gravity)
    {
        Rigidbody2D rb = go.AddComponent<Rigidbody2D>();
        // A dynamic body with gravity scale 0 is moved only by forces, velocity and collisions.
        rb.bodyType = type;
        rb.gravityScale = gravity;
    }

    static BoxCollider2D Box(GameObject go, float w, float h, bool trigger)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        box.isTrigger = trigger;
        return box;
    }

    static void Solid(string name, float x, float y, float w, float h)
    {
        // Every solid is a non-trigger box on layer 8, so the ground mask from Build includes the
        // walls and the pillar as well as the floor.
        GameObject go = Obj(name, x, y, layer: GroundLayer);
        Box(go, w, h, false);
    }

    // A button: an image with a Button and its label as a child.
    static Button Button(Transform parent, string name, string text)
    {
        // Every button is 200 by 60, with its label as a child named after it plus Text, as in
        // RetrybuText.
        GameObject go = Img(name, parent, 0f, 0f, 200f, 60f);
        Label(name + "Text", go.transform, text: text);
        return go.AddComponent<Button>();
    }

    // A named asset: the script a SkillUI points at (it only reads the name), a font placeholder.
    static T Asset<T>(string name) where T : ScriptableObject
    {
        // Each call creates a new instance that carries only a name.
        T asset = ScriptableObject.CreateInstance<T>();
        asset.name = name;
        return asset;
    }
}
