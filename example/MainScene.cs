// Stand-in for the editor's scene files (which are not written): the scenes laid out in code.
using System.Collections;
using System.Collections.Generic;
using AYellowpaper.SerializedCollections;
using TMPro;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The level: the hunter on a strip of ground (x from -40 to 37, z from 2.1 to 4.6) with a ghoul to
/// the right, the crafting table to the left, the tip board to the right, the HUD and the menus.
/// </summary>
public static class MainScene
{
    /// <summary>The height the characters stand at, as the spawners use.</summary>
    public const float Ground = 2.898349f;

    public static void Layout()
    {
        var camera = Node("Main Camera", null, new Vector3(0, 5, -5));
        camera.tag = "MainCamera";
        Camera playerCam = camera.AddComponent<Camera>();
        Node("EventSystem").AddComponent<EventSystem>();
        Node("AngleManager").AddComponent<AngleManager>().levelAngle = 30f;
        Node("ResolutionShift").AddComponent<ResolutionShift>();

        Transform canvas = Ui("Canvas", null, 1920, 1080).transform;
        Image healthBack = Image("HealthBarBack", canvas, "HealthBar");
        healthBack.color = Color.red;
        Image("HealthBarFront", canvas, "HealthBar");
        TextMeshProUGUI collected = Text("CollectedItemText", canvas, "");

        CodexManager codex = Codex(canvas);
        InventoryManager inventory = Inventory(canvas, collected);
        CraftingTable table = CraftingTable(canvas, codex, new Vector3(-3, Ground, 3.4f));
        TipBoard tipBoard = TipBoard(canvas, new Vector3(3.5f, Ground, 3.4f));
        PauseController pause = Pause(canvas);
        Hub(canvas, inventory, codex, table, pause, tipBoard, collected);

        ParticleSystem blood = Particles("Blood");
        ParticleSystem poisonedBlood = Particles("PoisonedBlood");
        GameObject damageText = DamageText();
        GameObject pickup = Pickup("ItemPickup", 0, "Object");
        var plants = Node("PlantManager").AddComponent<PlantManager>();
        plants.sage = Pickup("Sage", 2, "Plant");
        plants.mistletoe = Pickup("Mistletoe", 3, "Plant");
        plants.swamplily = Pickup("SwampLily", 4, "Plant");
        plants.wolfsbane = Pickup("Wolfsbane", 1, "Plant");
        plants.noSpawnRadius = 3f;

        GameObject fleshspawn = Enemy("Fleshspawn");
        var baby = fleshspawn.AddComponent<BabyGhoulMovement>();
        Fighter(baby, 40, "Player", blood, poisonedBlood, damageText, pickup);
        fleshspawn.GetComponent<NavMeshAgent>().speed = 3f;
        Engine.MakePrefab(fleshspawn);

        GameObject ghoulPrefab = Enemy("Ghoul");
        var ghoul = ghoulPrefab.AddComponent<AdultGhoulMovement>();
        Fighter(ghoul, 100, "Player", blood, poisonedBlood, damageText, pickup);
        Set(ghoul, "fleshspawnPrefab", fleshspawn);
        ghoul.codexManager = codex;
        ghoul.playerDetectionRadius = 4f;
        ghoul.ghoulSprite = Sprite("Ghoul");
        ghoul.heartSpriteForDrops = Sprite("GhoulHeart");
        Engine.MakePrefab(ghoulPrefab);

        var enemies = Node("EnemyManager").AddComponent<EnemyManager>();
        enemies.ghoulPrefab = ghoulPrefab;
        enemies.noSpawnRadius = 3f;
        enemies.playerCam = playerCam;
        enemies.playerSpawnBuffer = 2f;

        camera.transform.SetParent(Player(codex, blood, poisonedBlood, damageText, pickup).transform);
        Object.Instantiate(ghoulPrefab, new Vector3(10, Ground, 3.4f), Quaternion.identity).name = "Ghoul";

        WorldLoop(canvas, ghoulPrefab);
        Scenes.FadeScreen(canvas);
    }

    /// <summary>The hunter; the camera goes under it and follows it.</summary>
    private static GameObject Player(CodexManager codex, ParticleSystem blood, ParticleSystem poisonedBlood, GameObject damageText, GameObject pickup)
    {
        GameObject go = Node("Player", null, new Vector3(0, Ground, 3.4f));
        go.tag = "Player";
        go.layer = LayerMask.NameToLayer("Player");
        SpriteChild("Sprite", go.transform, "Hunter");
        Node("AttackPoint", go.transform, new Vector3(0.6f, 0, 0));
        SpriteChild("StunHalo", go.transform, "StunHalo").gameObject.SetActive(false);
        go.AddComponent<Rigidbody>().drag = 1f;
        go.AddComponent<CapsuleCollider>();
        Animator animator = go.AddComponent<Animator>();
        animator.On("Attack").Call(0.2f, "Attack", 1f);
        animator.On("Blocking").Enter(new PlayerBlockAnim());
        UserInput(go);

        var player = go.AddComponent<PlayerCharacter>();
        Fighter(player, 100, "Enemy", blood, poisonedBlood, damageText, pickup);
        Set(player, "movementSpeed", 5f);
        player.codexManager = codex;
        player.swordAssetForObjectCreation = Sprite("Sword");
        player.rollSpeed = 10f;
        player.rollDuration = 0.3f;
        player.rollCooldown = 1f;
        player.attackDuration = 0.4f;
        player.perfectBlockForce = 6f;
        player.perfectBlockPushDuration = 0.3f;
        player.perfectBlockStunDuration = 2f;
        player.perfectBlockCD = 1f;
        player.perfectBlockDuration = 0.2f;
        return go;
    }

    /// <summary>An enemy prefab's body: sprite, hand, halo, agent, collider and its attack clip.</summary>
    private static GameObject Enemy(string name)
    {
        GameObject go = Node(name);
        go.tag = "Enemy";
        go.layer = LayerMask.NameToLayer("Enemy");
        SpriteChild("Sprite", go.transform, name);
        Node("AttackPoint", go.transform, new Vector3(0.6f, 0, 0));
        SpriteChild("StunHalo", go.transform, "StunHalo").gameObject.SetActive(false);
        go.AddComponent<NavMeshAgent>().speed = 2f;
        go.AddComponent<CapsuleCollider>();
        go.AddComponent<Animator>().On("Attack").Call(0.5f, "Attack", 1f);
        return go;
    }

    /// <summary>What every fighter holds: health, hand, targets, elements, and the prefabs it spawns.</summary>
    private static void Fighter(CombatCharacter c, float health, string targets, ParticleSystem blood, ParticleSystem poisonedBlood, GameObject damageText, GameObject pickup)
    {
        Set(c, "movementSpeed", 2f);
        c.maxHealth = health;
        c.currentHealth = health;
        Set(c, "attackPoint", c.transform.GetChild(1));
        c.stunHaloObject = c.transform.GetChild(2).gameObject;
        Set(c, "attackableLayers", (LayerMask)LayerMask.GetMask(targets));
        Set(c, "strengthsAndWeaknesses", new SerializedDictionary<ElementalType, float>
        {
            { ElementalType.Kinetic, 1f },
            { ElementalType.ToxicM, targets == "Player" ? 1.5f : 1f },
        });
        Set(c, "damageTextPrefab", damageText);
        Set(c, "itemPickupPrefab", pickup);
        c.bloodPrefab = blood;
        c.poisonedBloodPrefab = poisonedBlood;
    }

    private static ParticleSystem Particles(string name)
    {
        GameObject go = Node(name);
        ParticleSystem particles = go.AddComponent<ParticleSystem>();
        Engine.MakePrefab(go);
        return particles;
    }

    /// <summary>A floating number whose clip removes it after a second.</summary>
    private static GameObject DamageText()
    {
        GameObject go = Node("DamageText");
        go.AddComponent<TextMeshPro>();
        go.AddComponent<Animator>().OnEntry().Call(1f, "DestroyParent");
        return Engine.MakePrefab(go);
    }

    /// <summary>A pickup prefab: its sprites by item ID, a still trigger body, and its picture.</summary>
    private static GameObject Pickup(string name, int itemID, string tag)
    {
        GameObject go = Node(name);
        go.tag = tag;
        var container = go.AddComponent<ItemContainer>();
        container.ItemID = itemID;
        container.spriteRenderer = SpriteChild("Sprite", go.transform, name);
        container.spriteAssetsByItemID = new List<Sprite>();
        foreach (string sprite in new[] { "Empty", "Wolfsbane", "Sage", "Mistletoe", "SwampLily", "GhoulHeart", "Sword", "HealthPotion", "MonsterPotion" })
        {
            container.spriteAssetsByItemID.Add(Sprite(sprite));
        }
        go.AddComponent<Rigidbody>().isKinematic = true;
        go.AddComponent<CapsuleCollider>().isTrigger = true;
        return Engine.MakePrefab(go);
    }

    private static InventoryItemSlot Slot(string name, Transform parent)
    {
        GameObject go = Ui(name, parent, 80, 80);
        var slot = go.AddComponent<InventoryItemSlot>();
        slot.image = go.AddComponent<Image>();
        slot.itemQuantity = Text("Quantity", go.transform, "0");
        slot.selectedSlot = Image("Selected", go.transform, "SlotHighlight", false).gameObject;
        slot.defaultSlotIcon = Sprite("EmptySlot");
        return slot;
    }

    private static InventoryManager Inventory(Transform canvas, TextMeshProUGUI collected)
    {
        var manager = Node("InventoryManager").AddComponent<InventoryManager>();
        GameObject menu = Ui("InventoryMenu", canvas, 1200, 800, false);
        manager.inventoryMenu = menu;
        manager.inventorySlotArea = Ui("InventorySlotArea", menu.transform, 500, 500);
        InventoryItemSlot slot = Slot("ItemSlot", null);
        manager.itemSlotPrefab = Engine.MakePrefab(slot.gameObject);
        manager.selectedItemImage = Image("SelectedItemImage", menu.transform, "Empty");
        manager.blankImage = Sprite("Blank");
        manager.selectedItemName = Text("SelectedItemName", menu.transform, "");
        manager.selectedItemDescription = Text("SelectedItemDescription", menu.transform, "");
        manager.ConsumeText = Text("ConsumeText", menu.transform, "F: Consume", false);
        manager.collectedItemText = collected;
        return manager;
    }

    private static CraftingTable CraftingTable(Transform canvas, CodexManager codex, Vector3 position)
    {
        GameObject go = Node("CraftingTable", null, position);
        SpriteChild("Sprite", go.transform, "CraftingTable");
        var table = go.AddComponent<CraftingTable>();
        table.interactionDistance = 1.5f;
        table.codexManager = codex;
        table.textBubble = Text("CraftingBubble", canvas, "F: Craft");
        GameObject menu = Ui("CraftingMenu", canvas, 1200, 800, false);
        table.craftingMenu = menu;
        table.customInventorySlotArea = Ui("CraftingInventoryArea", menu.transform, 500, 500);
        var slots = new List<InventoryItemSlot>();
        for (int i = 0; i < 6; i++)
        {
            InventoryItemSlot slot = Slot("CraftingSlot" + i, menu.transform);
            slot.partOfPlayerInventory = false;
            slot.coordinates = new int2(i, 0);
            slots.Add(slot);
        }
        Set(table, "craftingSlots", slots);
        Set(table, "craftedItemName", Text("CraftedItemName", menu.transform, ""));
        Set(table, "craftedItemDescription", Text("CraftedItemDescription", menu.transform, ""));
        table.spriteAssets = new List<Sprite> { Sprite("PoisonSword"), Sprite("HealthPotion"), Sprite("MonsterPotion") };
        return table;
    }

    private static CodexManager Codex(Transform canvas)
    {
        var codex = Node("CodexManager").AddComponent<CodexManager>();
        GameObject menu = Ui("CodexMenu", canvas, 1200, 800, false);
        codex.CodexMenu = menu;
        codex.monsterButton = Button("MonsterButton", menu.transform, "Monsters");
        codex.materialButton = Button("MaterialButton", menu.transform, "Materials");
        codex.potionButton = Button("PotionButton", menu.transform, "Potions");
        codex.weaponButton = Button("WeaponButton", menu.transform, "Weapons");
        codex.consumableButton = Button("ConsumableButton", menu.transform, "Consumables");
        codex.allButton = Button("AllButton", menu.transform, "All");
        codex.image = Image("CodexImage", menu.transform, "Blank");
        codex.blankImage = Sprite("Blank");
        codex.nameText = Text("CodexName", menu.transform, "");
        codex.scrollRects = Ui("CodexScroll", menu.transform, 600, 400).AddComponent<ScrollRect>();
        codex.dataText = Text("CodexData", codex.scrollRects.transform, "");
        codex.nextPageButton = Button("NextPage", menu.transform, "Next");
        codex.prevPageButton = Button("PrevPage", menu.transform, "Prev");
        codex.exclamationMark = Image("ExclamationMark", canvas, "ExclamationMark");
        return codex;
    }

    /// <summary>The pause menu and its two settings layers; the buttons also show and hide the panels.</summary>
    private static PauseController Pause(Transform canvas)
    {
        var pause = Node("PauseController").AddComponent<PauseController>();
        pause.PauseMenu = Ui("PauseMenu", canvas, 800, 600, false);
        pause.SettingsMenu = Ui("SettingsMenu", canvas, 800, 600, false);
        pause.AdvancedMenu = Ui("AdvancedMenu", canvas, 800, 600, false);
        Text("PauseTitle", pause.PauseMenu.transform, "Paused");
        pause.SettingsButton = Button("SettingsButton", pause.PauseMenu.transform, "Settings", () => Swap(pause.PauseMenu, pause.SettingsMenu));
        Text("SettingsTitle", pause.SettingsMenu.transform, "Settings");
        pause.AdvancedSettingsButton = Button("AdvancedSettingsButton", pause.SettingsMenu.transform, "Advanced Settings", () => Swap(pause.SettingsMenu, pause.AdvancedMenu));
        pause.BackToMenuButton = Button("BackToMenuButton", pause.SettingsMenu.transform, "Back", () => Swap(pause.SettingsMenu, pause.PauseMenu));
        Text("AdvancedTitle", pause.AdvancedMenu.transform, "Advanced Settings");
        pause.BackToSettingsButton = Button("BackToSettingsButton", pause.AdvancedMenu.transform, "Back", () => Swap(pause.AdvancedMenu, pause.SettingsMenu));
        return pause;
    }

    private static void Swap(GameObject hide, GameObject show)
    {
        hide.SetActive(false);
        show.SetActive(true);
    }

    /// <summary>The menu hub and its HUD; each side label is on its button and hides with it.</summary>
    private static void Hub(Transform canvas, InventoryManager inventory, CodexManager codex, CraftingTable table, PauseController pause, TipBoard tips, TextMeshProUGUI collected)
    {
        var hub = Node("MenuSelections").AddComponent<MenuSelections>();
        hub.inventoryMenu = inventory.inventoryMenu;
        hub.codexMenu = codex.CodexMenu;
        hub.pauseMenu = pause.PauseMenu;
        hub.craftingMenu = table.craftingMenu;
        hub.tipMenu = tips.CurrentTips;
        hub.titleText = Text("TitleText", canvas, "");
        hub.exitText = Text("ExitText", canvas, "Esc: Close");
        hub.leftButton = Button("LeftButton", canvas, "Q");
        hub.rightButton = Button("RightButton", canvas, "E");
        hub.leftMenuText = Text("LeftMenuText", hub.leftButton.transform, "");
        hub.rightMenuText = Text("RightMenuText", hub.rightButton.transform, "");
        hub.collectedItemText = collected;
    }

    private static readonly string[] CurrentTipNames =
    {
        "CraftingTipButton", "DamageTypesTipButton", "AfflictionsTipButton", "CombatSystemTipButton",
        "RandomEnemyGenerationTipButton", "CodexTipButton",
    };

    private static readonly string[] FutureTipNames =
    {
        "Day/NightCycleTipButton", "MoonCyclesTipButton", "PotionsTipButton", "MorePlayerAttacksTipButton",
        "NewMonstersTipButton", "WeaponTypesTipButton", "CharactersandVillageTipButton", "ShackTipButton",
        "CodexEntriesTipButton",
    };

    /// <summary>The board and its two tabs of tip buttons; the tab buttons also switch the panels.</summary>
    private static TipBoard TipBoard(Transform canvas, Vector3 position)
    {
        GameObject go = Node("TipBoard", null, position);
        SpriteChild("Sprite", go.transform, "TipBoard");
        var board = go.AddComponent<TipBoard>();
        board.interactionDistance = 1.5f;
        board.textBubble = Text("TipBubble", canvas, "F: Read tips");
        board.CurrentTips = Ui("CurrentTips", canvas, 1200, 800, false);
        board.FutureTips = Ui("FutureTips", canvas, 1200, 800, false);
        var currentScroll = Ui("CurrentTipsScroll", board.CurrentTips.transform, 600, 600).AddComponent<ScrollRect>();
        var futureScroll = Ui("FutureTipsScroll", board.FutureTips.transform, 600, 600).AddComponent<ScrollRect>();
        board.scrollRects = new[] { currentScroll, futureScroll };
        board.dataField = Text("TipData", currentScroll.transform, "");
        board.futureDataField = Text("FutureTipData", futureScroll.transform, "");
        board.FuturePlansButton = Button("FuturePlansButton", board.CurrentTips.transform, "Future Plans", () => Swap(board.CurrentTips, board.FutureTips));
        board.CurrentTipsButton = Button("CurrentTipsButton", board.FutureTips.transform, "Current Tips", () => Swap(board.FutureTips, board.CurrentTips));
        var buttons = new List<Button>();
        foreach (string name in CurrentTipNames)
        {
            buttons.Add(TipButton(name, board, currentScroll));
        }
        foreach (string name in FutureTipNames)
        {
            buttons.Add(TipButton(name, board, futureScroll));
        }
        board.craftingTipButton = buttons[0];
        board.dayAndNightCycleTipButton = buttons[CurrentTipNames.Length];
        return board;
    }

    private static Button TipButton(string name, TipBoard board, ScrollRect scroll)
    {
        Button button = Button(name, scroll.transform.parent, name.Replace("TipButton", ""));
        var tip = button.gameObject.AddComponent<TipButton>();
        tip.tipBoard = board;
        tip.scrollRectToReset = scroll;
        return button;
    }

    /// <summary>The stage's two ends and the fade that brings the player round to the other end.</summary>
    private static void WorldLoop(Transform canvas, GameObject ghoulPrefab)
    {
        GameObject fade = Ui("LoopFade", canvas, 1920, 1080);
        fade.AddComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
        fade.AddComponent<Animator>().On("loopFade")
            .Call(0f, "playerLoopingStart")
            .Call(0f, "Darken")
            .Call(0.5f, "playerPositionLoop")
            .Call(1f, "playerLoopingEnd");
        fade.AddComponent<LoopFadeClip>();
        var loop = fade.AddComponent<WorldLoopFade>();
        loop.leftBound = Bound("LeftBound", -41f, fade);
        loop.rightBound = Bound("RightBound", 38f, fade);
        loop.leftTeleportPoint = Node("LeftTeleportPoint", null, new Vector3(-37f, Ground, 3.4f));
        loop.rightTeleportPoint = Node("RightTeleportPoint", null, new Vector3(34f, Ground, 3.4f));
        loop.respawnEnemiesNum = -1;
        loop.playerNoEnemySpawnRadius = 8f;
        loop.enemyNoEnemySpawnRadius = 3f;
        loop.ghoulPrefab = ghoulPrefab;
        Wall("FrontEdge", 2.131919f - 0.5f - 1f);
        Wall("BackEdge", 4.618576f + 0.5f + 1f);
    }

    /// <summary>A wall two units thick along one edge of the strip, past both bounds; its face lets the hunter's centre reach the edge.</summary>
    private static void Wall(string name, float z)
    {
        Node(name, null, new Vector3(-1.5f, Ground, z)).AddComponent<BoxCollider>().size = new Vector3(100f, 10f, 2f);
    }

    private static GameObject Bound(string name, float x, GameObject loopFade)
    {
        GameObject go = Node(name, null, new Vector3(x, Ground, 3.4f));
        var trigger = go.AddComponent<CapsuleCollider>();
        trigger.isTrigger = true;
        trigger.radius = 1.5f;
        go.AddComponent<WorldLooper>().loopFade = loopFade;
        return go;
    }
}

/// <summary>
/// The loop fade's clip curve (an asset in the editor, written as code): the image darkens over half
/// a second, while the player is moved, and clears over the next half.
/// </summary>
public class LoopFadeClip : MonoBehaviour
{
    private void Darken()
    {
        StartCoroutine(Fade(GetComponent<Image>()));
    }

    private IEnumerator Fade(Image image)
    {
        for (float t = 0f; t < 1f; t += Time.deltaTime)
        {
            image.color = new Color(0f, 0f, 0f, 1f - Mathf.Abs(1f - 2f * t));
            yield return null;
        }
        image.color = new Color(0f, 0f, 0f, 0f);
    }
}
