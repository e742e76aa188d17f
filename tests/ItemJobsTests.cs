/*
 * Plays Main Scene through input lines and asserts on the bag, the menus' texts, health, time
 * scale and the scene's objects. The constructor restarts the scene until the sword is the only
 * item held, then moves nearby plants away so each test collects only the herbs it asks for.
 * PickUp moves a herb under the hunter. CursorTo steers the menu cursor to an item's cell.
 * OpenTheTable, ToBench and Craft are called in that order to run a recipe, and Bench reads the
 * slots back. The crafting tests chain these steps, and the combat tests rely on the Ghoul
 * standing to the hunter's right.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 14-20, played in Main Scene through the example's layout and input lines, and the rules of
/// the crafting recipes, consuming, the codex and the menus they rest on.
/// </summary>
public class ItemJobsTests : SceneTests
{
    public ItemJobsTests()
    {
        // Herbs land at random, and one under the hunter is picked up in the first frame; start
        // again until the sword is alone in the bag. Herbs by the hunter, the table or the board
        // go beyond the stage's right end, so a test picks up only the herbs it means to.
        for (int tries = 0; tries < 10; tries++)
        {
            Play.Start("Main Scene");
            // A cell with item ID 0 is empty, so a count of one means no herb was picked up in the
            // first frame.
            if (Cells().Count(item => item.itemID != 0) == 1)
            {
                break;
            }
        }
        // Only plants within 6 units of x = 0 on either side move, each 60 units right. Plants
        // farther out stay where they landed.
        foreach (GameObject plant in GameObject.FindGameObjectsWithTag("Plant").Where(p => Mathf.Abs(p.transform.position.x) < 6f))
        {
            plant.transform.position += new Vector3(60f, 0f, 0f);
        }
    }

    private static InventoryManager Bag => InventoryManager.Instance;

    /// <summary>
    /// Flattens the column lists in column order. Empty cells with ID 0 are included.
    /// </summary>
    private static IEnumerable<Item> Cells() => Player.inventory.items.SelectMany(column => column);

    /// <summary>
    /// Adds up the stack sizes of every cell with that name. Stacks of 9 and 4 give 13, and the
    /// result is 0 when none is held.
    /// </summary>
    private static int Held(string itemName) => Cells().Where(item => item.itemName == itemName).Sum(item => item.stackSize);

    /// <summary>
    /// GameObject.Find only returns active objects, so a hidden panel counts as not shown.
    /// </summary>
    private static bool Shown(string name) => GameObject.Find(name) != null;

    /// <summary>The tip buttons on the board's Future Plans tab.</summary>
    private static readonly string[] FutureTipButtons = new[] { "MoonCyclesTipButton", "Day/NightCycleTipButton", "PotionsTipButton", "MorePlayerAttacksTipButton", "NewMonstersTipButton", "WeaponTypesTipButton", "CharactersandVillageTipButton", "ShackTipButton", "CodexEntriesTipButton" };

    /// <summary>Puts a herb of that kind under the hunter for a frame, so it is picked up.</summary>
    private static void PickUp(string herb)
    {
        // Picked-up plants are destroyed, so each call uses one plant. First throws once no plant
        // of that name is left.
        GameObject plant = GameObject.FindGameObjectsWithTag("Plant").First(p => p.name == herb);
        Vector3 at = Player.transform.position;
        // The plant keeps its own height and takes the hunter's x and z.
        plant.transform.position = new Vector3(at.x, plant.transform.position.y, at.z);
        Lines("wait 1");
    }

    /// <summary>Moves the menu cursor with w a s d onto the bag cell holding that item.</summary>
    private static void CursorTo(string itemName)
    {
        List<List<Item>> items = Player.inventory.items;
        // Finds the first column holding the item and the first such cell in it. The cell is found
        // again on every call, so repeated calls follow a stack that moves or shrinks.
        int column = items.FindIndex(c => c.Any(item => item.itemName == itemName));
        var cell = new int2(column, items[column].FindIndex(item => item.itemName == itemName));
        // Each step corrects one axis: first x, with w to lower it and s to raise it, then y, with
        // a and d. From (0, 0) to (1, 1) the presses are s, then d. The step cap of 10 ends the
        // loop, and the assert after it fails if the cursor never arrived.
        for (int step = 0; step < 10 && !Bag.currSelectedBoxCoords.Equals(cell); step++)
        {
            int2 at = Bag.currSelectedBoxCoords;
            Lines(at.x > cell.x ? "w" : at.x < cell.x ? "s" : at.y > cell.y ? "a" : "d", "wait");
        }
        Assert.Equal(cell, Bag.currSelectedBoxCoords);
    }

    /// <summary>Stands by the crafting table and opens it with f.</summary>
    private static void OpenTheTable()
    {
        // One unit to the table's right puts the hunter within reach of f.
        Player.transform.position = CraftingTable.Instance.transform.position + new Vector3(1f, 0f, 0f);
        // The waits around f let the hunter's nearness register first and the menu open after.
        Lines("wait 1", "f", "wait 1");
        Assert.True(Shown("CraftingMenu"));
    }

    /// <summary>f on each item's bag cell moves one of it onto the bench.</summary>
    private static void ToBench(params string[] itemNames)
    {
        // Each name moves one item. Listing "Wolfsbane" twice takes two from the same stack,
        // because CursorTo finds the cell again each time.
        foreach (string itemName in itemNames)
        {
            CursorTo(itemName);
            Lines("f", "wait");
        }
    }

    /// <summary>Right past the bag's last row into the bench, down to slot 4, and f.</summary>
    private static void Craft()
    {
        // Presses d until the cursor leaves the bag for the bench, at most 6 times. The assert
        // makes sure it lands on slot 0 before s and f.
        for (int step = 0; step < 6 && !Bag.cursorIsInCraftingMenu; step++)
        {
            Lines("d", "wait");
        }
        Assert.Equal(0, CraftingTable.Instance.currentlySelectedSlot);
        Lines("s", "f", "wait");
    }

    /// <summary>
    /// Slot names in order. Empty slots read "Empty", and a crafted result appears at index 5.
    /// </summary>
    private static string[] Bench() => CraftingTable.Instance.craftingSlotItems.Select(item => item.itemName).ToArray();

    private static void KillTheGhoul()
    {
        // Walks right toward the ghoul, then strikes four times, 20 waits apart. The assert
        // confirms the kill left exactly one Ghoul Heart in the bag.
        Lines("d 90", "wait 40");
        for (int i = 0; i < 4; i++)
        {
            Lines("space", "wait 20");
        }
        Assert.Equal(1, Held("Ghoul Heart"));
    }

    [Fact]
    public void TwelveHerbsLieApartAndWalkingOntoOneBagsItWithItsMessageAndCodexMark()
    {
        GameObject[] plants = GameObject.FindGameObjectsWithTag("Plant");
        Assert.Equal(12, plants.Length);
        Assert.Equal(3, plants.Count(p => p.name == "Swamp Lily"));
        // Checks every ordered pair, so each distance of at least 3 is checked twice.
        Assert.All(plants, a => Assert.All(plants.Where(b => b != a),
            b => Assert.True(Vector3.Distance(a.transform.position, b.transform.position) >= 3f)));

        // The codex is opened before any pickup, so the exclamation mark must stay hidden then.
        Lines("tab", "e", "wait", "escape", "wait");
        Assert.False(Shown("ExclamationMark"));

        GameObject sage = plants.First(p => p.name == "Sage");
        // Puts the Sage at x = 1.5, z = 3.4, in the hunter's path. Walking right with "d 20"
        // reaches it, and the destroyed object then compares equal to null.
        sage.transform.position = new Vector3(1.5f, sage.transform.position.y, 3.4f);
        Lines("d 20");
        Assert.True(sage == null);
        Assert.Equal(1, Held("Sage"));
        Assert.Equal("Collected: Sage (x1)", Text("CollectedItemText"));
        Assert.True(Shown("ExclamationMark"));
        // After 160 waits the pickup message has gone.
        Lines("wait 160");
        Assert.False(Shown("CollectedItemText"));

        PickUp("Sage");
        // The second Sage merges into the first stack, giving 2.
        Assert.Equal(2, Cells().First(item => item.itemName == "Sage").stackSize);

        Lines("tab", "e", "wait");
        // The codex opens on the newest entry, which is Sage.
        Assert.Equal("Sage", Text("CodexName"));
    }

    [Fact]
    public void TheInventoryPausesShowsTheSelectedItemAndSageHealsOnlyTheHurt()
    {
        PickUp("Sage");
        PickUp("Sage");
        Player.TakeDamage(30f);
        Lines("tab", "wait");
        // Tab pauses the game. The cursor starts on the sword at (0, 0), which shows no consume
        // prompt.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("Sword", Text("SelectedItemName"));
        Assert.False(Shown("ConsumeText"));

        // d raises y by one: from (0, 0) to (0, 1), where the Sage stack sits.
        Lines("d", "wait");
        Assert.Equal(new int2(0, 1), Bag.currSelectedBoxCoords);
        Assert.Equal("Sage", Text("SelectedItemName"));
        Assert.StartsWith("Used in healing", Text("SelectedItemDescription"));
        Assert.Equal("Sage", GameObject.Find("SelectedItemImage").GetComponent<Image>().sprite.name);
        Assert.True(Shown("ConsumeText"));
        Lines("s", "wait");
        Assert.Equal(new int2(1, 1), Bag.currSelectedBoxCoords);
        // w brings the cursor back to (0, 1) before consuming.
        Lines("w", "wait");

        // One Sage heals the hunter to 100 with a full bar, and the stack drops from 2 to 1.
        Lines("f", "wait 70");
        Assert.Equal(100f, Player.currentHealth);
        Assert.Equal(1f, GameObject.Find("HealthBarFront").GetComponent<Image>().fillAmount);
        Assert.Equal(1, Held("Sage"));
        // At full health f uses nothing, so the count stays at 1.
        Lines("f", "wait");
        Assert.Equal(1, Held("Sage"));

        Lines("escape", "wait");
        Assert.False(Shown("InventoryMenu"));
        // Escape closes the menu and sets the time scale back to 1.
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void AtTheTableTheSwordAndMistletoeCraftAPoisonSwordThatPoisonsTheGhoul()
    {
        PickUp("Mistletoe");
        OpenTheTable();
        Assert.Equal(0f, Time.timeScale);
        // The crafting menu shows 25 children in its bag area.
        Assert.Equal(25, GameObject.Find("CraftingInventoryArea").transform.Cast<Transform>().Count());

        // f on the sword at (0, 0), d to the Mistletoe at (0, 1), then f again. Both leave the bag
        // for bench slots 0 and 1.
        Lines("f", "d", "f", "wait");
        Assert.Equal(new[] { "Sword", "Mistletoe", "Empty", "Empty", "Empty", "Empty" }, Bench());
        Assert.Equal(0, Held("Sword") + Held("Mistletoe"));
        // Three more d presses still leave the cursor in the bag, so Craft has to go further right
        // to reach the bench.
        Lines("d", "d", "d", "wait");
        Assert.False(Bag.cursorIsInCraftingMenu);
        Craft();
        Assert.Equal("Poison Sword", Bench()[5]);
        Assert.Equal("Poison Sword", Text("CraftedItemName"));
        Assert.StartsWith("Your blade is dousted", Text("CraftedItemDescription"));
        // Crafting already gives the equipped weapon ToxicM as its only element.
        Assert.Equal(new List<ElementalType> { ElementalType.ToxicM }, Player.eqippedWeapon.weaponElements);

        // Closing moves the result in slot 5 into the bag.
        Lines("escape", "wait");
        Assert.Equal(1, Held("Poison Sword"));
        Lines("tab", "e", "wait");
        Assert.Equal("Poison Sword", Text("CodexName"));

        Lines("escape", "wait");
        Player.transform.position = new Vector3(0f, MainScene.Ground, 3.4f);
        // The hunter starts from x = 0 and walks right to the ghoul, then strikes once. The
        // poisoned hit leaves the ghoul at 55 and spawns the poisoned blood particles.
        Lines("d 90", "wait 40", "space", "wait 20");
        Assert.Equal(55f, GameObject.Find("Ghoul").GetComponent<CombatCharacter>().currentHealth);
        Assert.Contains(Object.FindObjectsOfType<ParticleSystem>(), p => p.name == "PoisonedBlood(Clone)");
    }

    [Fact]
    public void TwoWolfsbaneAndMistletoeMakeAHealthPotionThatHealsEightyUpToTheMaximum()
    {
        PickUp("Wolfsbane");
        PickUp("Wolfsbane");
        PickUp("Mistletoe");
        OpenTheTable();
        ToBench("Wolfsbane", "Wolfsbane", "Mistletoe");
        Craft();
        Assert.Equal("Health Potion", Text("CraftedItemName"));
        Lines("escape", "wait");

        // A heal of 80 is more than the 50 lost, yet health ends at 100 with a full bar, so
        // healing stops at the maximum.
        Player.TakeDamage(50f);
        Lines("tab", "wait");
        CursorTo("Health Potion");
        Lines("f", "wait 70");
        Assert.Equal(100f, Player.currentHealth);
        Assert.Equal(1f, GameObject.Find("HealthBarFront").GetComponent<Image>().fillAmount);
        // The one potion is used up.
        Assert.Equal(0, Held("Health Potion"));
    }

    [Fact]
    public void TheHeartAndThreeHerbsMakeAMonsterPotionThatRaisesHealthAndSwordDamage()
    {
        KillTheGhoul();
        PickUp("Wolfsbane");
        PickUp("Sage");
        PickUp("Swamp Lily");
        OpenTheTable();
        ToBench("Ghoul Heart", "Wolfsbane", "Sage", "Swamp Lily");
        Craft();
        Assert.Equal("Monster Potion", Text("CraftedItemName"));
        Lines("escape", "wait");

        // Health is read just before use so the +40 can be checked against it. maxHealth reaches
        // 140, and damage is compared to 36 to 3 decimal places.
        float health = Player.currentHealth;
        Lines("tab", "wait");
        CursorTo("Monster Potion");
        Lines("f", "wait");
        Assert.Equal(140f, Player.maxHealth);
        Assert.Equal(health + 40f, Player.currentHealth);
        Assert.Equal(36f, Player.eqippedWeapon.damage, 3);
    }

    [Fact]
    public void ARecipeIsNotMadeWhileTheFullBagCannotTakeTheEarlierResult()
    {
        // Each herb is picked up three times, so each kind ends up as a single stack of three.
        for (int i = 0; i < 3; i++)
        {
            PickUp("Wolfsbane");
            PickUp("Mistletoe");
        }
        OpenTheTable();
        ToBench("Sword", "Mistletoe");
        Craft();
        Assert.Equal("Poison Sword", Bench()[5]);
        // One-per-stack Stones with fresh IDs from 300 are added until an add fails, so every cell
        // is filled and none can grow.
        for (int id = 300; Player.inventory.addItemToInventory(new Item("Stone", null, "", 1, 1, id, new List<ItemCategories> { ItemCategories.All }, "")); id++)
        {
        }
        // a steps back out of the bench into the bag, at most 6 presses.
        for (int step = 0; step < 6 && Bag.cursorIsInCraftingMenu; step++)
        {
            Lines("a", "wait");
        }
        // Taking two of three Wolfsbane and one of three Mistletoe leaves both stacks in their
        // cells. The bag stays full while the Poison Sword still sits in slot 5.
        ToBench("Wolfsbane", "Wolfsbane", "Mistletoe");
        Craft();
        // The refusal is logged once and the bench keeps its herbs and the earlier result.
        Assert.Equal(1, Count("NOTHING WAS MADE"));
        Assert.Equal(new[] { "Wolfsbane", "Wolfsbane", "Mistletoe", "Empty", "Empty", "Poison Sword" }, Bench());
    }

    [Fact]
    public void AWrongMixMakesNothingAndClosingReturnsTheBenchFromEitherSide()
    {
        PickUp("Sage");
        PickUp("Sage");
        PickUp("Mistletoe");
        OpenTheTable();
        // Mistletoe with Sage is no recipe. The refusal is logged once and the bench stays as it
        // was.
        ToBench("Mistletoe", "Sage");
        Craft();
        Assert.Equal(1, Count("NOTHING WAS MADE"));
        Assert.Equal(new[] { "Mistletoe", "Sage", "Empty", "Empty", "Empty", "Empty" }, Bench());
        Lines("escape", "wait");
        // Escape returns both bench items, so the counts are back to 2 Sage and 1 Mistletoe.
        Assert.Equal(new[] { 2, 1 }, new[] { Held("Sage"), Held("Mistletoe") });

        // Closed with the cursor on a bag cell that still holds a Sage.
        OpenTheTable();
        ToBench("Mistletoe", "Sage");
        Assert.Equal(1, Held("Sage"));
        // Escape empties the bench even though the cursor is on a bag cell.
        Lines("escape", "wait");
        Assert.All(Bench(), name => Assert.Equal("Empty", name));
        Assert.Equal(new[] { 2, 1 }, new[] { Held("Sage"), Held("Mistletoe") });
    }

    [Fact]
    public void TheCodexOpensOnTheNewestEntryAndItsTabsAndPagesListTheirOwn()
    {
        PickUp("Sage");
        PickUp("Mistletoe");
        // Entries page from newest to oldest: Mistletoe, Sage, Sword. PrevPage hides on the first
        // page and NextPage on the last.
        Lines("tab", "e", "wait");
        Assert.Equal("Mistletoe", Text("CodexName"));
        Assert.True(Shown("NextPage"));
        Assert.False(Shown("PrevPage"));

        Lines("click NextPage");
        Assert.Equal("Sage", Text("CodexName"));
        Assert.True(Shown("NextPage") && Shown("PrevPage"));
        Lines("click NextPage");
        Assert.Equal("Sword", Text("CodexName"));
        Assert.False(Shown("NextPage"));
        Lines("click PrevPage");
        Assert.Equal("Sage", Text("CodexName"));

        // Each tab lists only its own category. An empty tab shows the placeholder text and no
        // paging buttons.
        Lines("click PotionButton");
        Assert.Equal("No Entries. Keep Exploring!", Text("CodexData"));
        Assert.False(Shown("NextPage") || Shown("PrevPage"));
        Lines("click MaterialButton");
        Assert.Equal("Mistletoe", Text("CodexName"));
        Lines("click ConsumableButton");
        Assert.Equal("Sage", Text("CodexName"));
        Lines("click WeaponButton");
        Assert.Equal("Sword", Text("CodexName"));
    }

    [Fact]
    public void AnEntryIsAddedOnceUnderItsName()
    {
        PickUp("Sage");
        PickUp("Sage");
        // Only Sage and Sword are paged, so the second Sage pickup added no entry.
        Lines("tab", "e", "wait", "click NextPage");
        Assert.Equal("Sword", Text("CodexName"));
        Assert.False(Shown("NextPage"));
    }

    [Fact]
    public void EscapeOpensThePauseMenuItsLayersGoInAndBackAndEscapeClosesAnyLayer()
    {
        // Lists which of the three panels are active, in that fixed order.
        string[] Panels() => new[] { "PauseMenu", "SettingsMenu", "AdvancedMenu" }.Where(Shown).ToArray();
        Lines("escape", "wait");
        Assert.Equal(new[] { "PauseMenu" }, Panels());
        Assert.Equal(0f, Time.timeScale);

        Lines("click SettingsButton");
        Assert.Equal(new[] { "SettingsMenu" }, Panels());
        Lines("click AdvancedSettingsButton");
        Assert.Equal(new[] { "AdvancedMenu" }, Panels());
        Lines("click BackToSettingsButton");
        Assert.Equal(new[] { "SettingsMenu" }, Panels());
        Lines("click BackToMenuButton");
        Assert.Equal(new[] { "PauseMenu" }, Panels());

        // Escape from the deepest layer closes every panel at once and unpauses. The walk right
        // after it shows input reaches the hunter again.
        Lines("click SettingsButton", "click AdvancedSettingsButton", "escape", "wait");
        Assert.Empty(Panels());
        Assert.Equal(1f, Time.timeScale);
        Lines("d 20");
        Assert.True(Player.transform.position.x > 0.5f);
    }

    [Fact]
    public void QAndESwitchPauseInventoryAndCodexWithTheirLabelsButNotFromASettingsLayer()
    {
        Lines("tab", "wait");
        // The inventory sits between Pause on its left and Codex on its right.
        Assert.Equal(new[] { "Inventory", "Pause", "Codex" }, new[] { Text("TitleText"), Text("LeftMenuText"), Text("RightMenuText") });
        Lines("e", "wait");
        Assert.True(Shown("CodexMenu"));
        // The codex is the rightmost menu, so it has no right label. Two q presses go from codex
        // to inventory to pause.
        Assert.Equal(new[] { "Codex", "Inventory" }, new[] { Text("TitleText"), Text("LeftMenuText") });
        Assert.False(Shown("RightMenuText"));
        Lines("q", "wait", "q", "wait");
        Assert.True(Shown("PauseMenu"));
        Assert.False(Shown("InventoryMenu") || Shown("TitleText") || Shown("LeftMenuText"));
        Assert.Equal("Inventory", Text("RightMenuText"));

        // From the settings layer, e and q switch nothing. Once back on the pause menu, e opens
        // the inventory.
        Lines("click SettingsButton", "e", "wait", "q", "wait");
        Assert.True(Shown("SettingsMenu"));
        Assert.False(Shown("InventoryMenu") || Shown("RightMenuText"));
        Lines("click BackToMenuButton", "e", "wait");
        Assert.True(Shown("InventoryMenu"));

        Lines("escape", "wait");
        Assert.False(Shown("InventoryMenu") || Shown("ExitText"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void NearTheBoardFOpensTheTipsAndEachOfTheFifteenButtonsShowsItsOwnTip()
    {
        Assert.False(Shown("TipBubble"));
        // The tip bubble is hidden at first and shows once the hunter stands at x = 3 near the
        // board.
        Player.transform.position = new Vector3(3f, MainScene.Ground, 3.4f);
        Lines("wait 1");
        Assert.True(Shown("TipBubble"));
        // f opens the current tips and pauses the game.
        Lines("f", "wait", "wait");
        Assert.True(Shown("CurrentTips"));
        Assert.Equal(0f, Time.timeScale);
        Assert.StartsWith("<b>How it works:</b> Select items", Text("TipData"));

        // The set keeps only distinct texts. A count of 15 from 6 current and 9 future buttons
        // means no two buttons share a tip.
        var tips = new HashSet<string>();
        foreach (string button in new[] { "DamageTypesTipButton", "AfflictionsTipButton", "CombatSystemTipButton", "RandomEnemyGenerationTipButton", "CodexTipButton", "CraftingTipButton" })
        {
            Lines("select " + button);
            tips.Add(Text("TipData"));
        }
        // Opening the Future Plans tab hides the current tips.
        Lines("click FuturePlansButton", "wait");
        Assert.False(Shown("CurrentTips"));
        foreach (string button in FutureTipButtons)
        {
            Lines("select " + button);
            tips.Add(Text("FutureTipData"));
        }
        Assert.Equal(15, tips.Count);
        Lines("click CurrentTipsButton");
        Assert.True(Shown("CurrentTips") && !Shown("FutureTips"));

        Lines("escape", "wait");
        Assert.False(Shown("CurrentTips"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void InHebrewTheTipsAreTheHebrewOnesReadRightToLeft()
    {
        Play.Start("MainMenu");
        // Index 1 of the dropdown picks Hebrew in the menu, and the choice carries into Main Scene
        // for this test.
        Lines("click SettingsButton", "choose LanguageDropdown 1");
        Play.Start("Main Scene");
        Player.transform.position = new Vector3(3f, MainScene.Ground, 3.4f);
        Lines("wait 1", "f", "wait", "wait", "select DamageTypesTipButton");
        Assert.StartsWith("איך זה עובד: לכל דבר", Text("TipData"));
        // Every future plan reads right to left as well.
        Lines("click FuturePlansButton", "wait");
        foreach (string button in FutureTipButtons)
        {
            Lines("select " + button);
            // The button name is the failure message, so a failing assert names its button.
            Assert.True(GameObject.Find("FutureTipData").GetComponent<TMP_Text>().isRightToLeftText, button);
        }
    }
}
