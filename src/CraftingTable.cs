/*
 * Runs a crafting bench that keeps six item entries in craftingSlotItems and draws them onto the
 * matching UI boxes in craftingSlots through UpdateCraftingItemSlot. The player moves items
 * between InventoryManager's inventory and bench slots 0–3 with SwapCurrentSelectedItemSide, and
 * steers the selection with the four cursor methods. MakeItems reads the item IDs in those slots
 * and puts a recipe result in slot 5. Opening the menu through ToggleMenu freezes time and points
 * InventoryManager at this bench's slot area. Closing it tries to send bench items back to the
 * inventory. A prompt bubble follows the table on screen each frame while the player is close.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.UI;

public class CraftingTable : MonoBehaviour
{
    /// <summary>
    /// Set in Start by the first CraftingTable to start; any later one removes its own component.
    /// </summary>
    public static CraftingTable Instance { get; private set; }

    public float interactionDistance = 1f;   // How close the player has to be to interact with crafting table
    public GameObject craftingMenu;         // The UI element for the crafting menu
    public TextMeshProUGUI textBubble;       // The text bubble near the table
    public GameObject customInventorySlotArea;  // Reference to the parent GameObject of your slots


    private bool menuActive = false;    // Track if the crafting menu is active
    /// <summary>
    /// True while some other menu is open, as reported through SetAnyMenuOpen; Update hides the
    /// bubble whenever it is set.
    /// </summary>
    private bool anyMenuOpen;

    public CodexManager codexManager;
    public Localization localization;

    [SerializeField]
    public List<Sprite> spriteAssets;
    
    /// <summary>
    /// Item IDs of bench slots 0–3 in order, rebuilt by CraftingList; null until CraftingList first
    /// runs, so CleanUpSlots and MakeItems call it before reading.
    /// </summary>
    int[] collectedItemIDs;

    /// <summary>
    /// Set only by the poison sword recipe in MakeItems, and only to true.
    /// </summary>
    public bool isPoisoned;

    public Item item { get; protected set; }   // Item on the list
    /// <summary>
    /// Six entries after Start: indexes 0–3 are input slots and index 5 holds the crafted result.
    /// An empty slot is an Item with itemID 0, not null.
    /// </summary>
    public List<Item> craftingSlotItems = new List<Item>();    // List of items inputted into crafting table

    // Crafting Slots
    [SerializeField]
    private List<InventoryItemSlot> craftingSlots;
    /// <summary>
    /// Index of the highlighted bench box in both slot lists, or -1 when the cursor is not on the
    /// bench.
    /// </summary>
    [SerializeField]
    public int currentlySelectedSlot = -1;

    /// <summary>
    /// Labels that show the name and description of the item in slot 5; filled by
    /// RefreshCraftingItemDescription.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI craftedItemName;
    [SerializeField]
    private TextMeshProUGUI craftedItemDescription;


    void Start()
    {
        // Set up singleton
        if(Instance == null)
        {
            Instance = this;
        }
        if (Instance != this)
        {
            Destroy(this);
        }

        // Six placeholders with itemID 0 make indexes 0–5 valid; direct lookups such as MakeItems
        // reading index 5 depend on them.
        for (int i = 0; i < 6; i++)
        {
            craftingSlotItems.Add(new Item("Empty", null, "", 0, 0, 0, null, ""));
        }

        textBubble.gameObject.SetActive(false);
        // currentlySelectedSlot is still -1 here, so this redraw highlights no box.
        RefreshCraftingUI();
    }

    // Set the text bubble so it is always facing the camera, and activate it if the character is in range
    void Update()
    {
        // Checked every frame, so the bubble hides both when the player walks away and while any
        // menu is open.
        if (IsPlayerInRange() && !anyMenuOpen)
        {
            textBubble.gameObject.SetActive(true);

            // Anchors the bubble one world unit above the table's pivot and converts that to
            // screen space each frame, so it tracks the table as the camera moves.
            Vector3 worldPosition = transform.position + new Vector3(0, 1, 0);
            Vector3 screenPosition = Camera.main.WorldToScreenPoint(worldPosition);

            textBubble.rectTransform.position = screenPosition;
        }
        else
        {
            textBubble.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Inclusive distance test: with interactionDistance 1, a player exactly 1 unit away counts as
    /// in range.
    /// </summary>
    public bool IsPlayerInRange()
    {
        Vector3 playerPos = PlayerCharacter.Singleton.transform.position;
        float distance = Vector3.Distance(transform.position, playerPos);
        return distance <= interactionDistance;
    }

    /// <summary>
    /// Opening hands this table's slot area to InventoryManager before the redraw, so the inventory
    /// is drawn inside the crafting menu. Closing empties the bench and takes the cursor off it.
    /// </summary>
    public void ToggleMenu()
    {
        menuActive = !menuActive;
        craftingMenu.SetActive(menuActive);


        if (menuActive)
        {
            InventoryManager.Instance.SetCustomInventorySlotArea(customInventorySlotArea);
            InventoryManager.Instance.RefreshInventoryUI();
        }
        else
        {
            // Selections are cleared before CleanUpSlots, which walks currentlySelectedSlot
            // through every index. Resetting the index to -1 afterwards keeps the last walked slot
            // from staying current.
            ClearCraftingSlotSelections();
            CleanUpSlots();
            InventoryManager.Instance.MoveCursorToCraftingTable(false);
            currentlySelectedSlot = -1;
        }

        // Pause the game when the menu is open, resume when closed
        Time.timeScale = menuActive ? 0f : 1f;
    }

    /// <summary>
    /// Only Update reads the flag set here.
    /// </summary>
    public void SetAnyMenuOpen(bool menuOpen)
    {
        anyMenuOpen = menuOpen;
    }

    /// <summary>
    /// Returns false when the cursor leaves the bench on the left. From slot 0 or -1, the selection
    /// is cleared, the index becomes -1 and InventoryManager is told the cursor is off the bench.
    /// From slot 3, the cursor moves to 2 and the method returns true.
    /// </summary>
    public bool CraftingSlotCursorLeft()
    {
        if (currentlySelectedSlot < 1)
        {
            InventoryManager.Instance.MoveCursorToCraftingTable(false);
            ClearCraftingSlotSelections();
            if (currentlySelectedSlot <= 0)
            {
                currentlySelectedSlot = -1;
            }

            return false;
        }
        currentlySelectedSlot--;
        ClearCraftingSlotSelections();
        craftingSlots[currentlySelectedSlot].SelectThisBox();
        return true;
    }

    /// <summary>
    /// Returns false at the last box so the cursor stays put. From -1 it enters at slot 0, and from
    /// 2 it moves to 3.
    /// </summary>
    public bool CraftingSlotCursorRight()
    {
        if (currentlySelectedSlot == craftingSlots.Count - 1)
        {
            return false;
        }
        currentlySelectedSlot++;
        ClearCraftingSlotSelections();
        craftingSlots[currentlySelectedSlot].SelectThisBox();
        return true;
    }

    /// <summary>
    /// Only the bottom two boxes move up, each by one index: with six boxes, 5 goes to 4 and 4 goes
    /// to 3. Any other slot returns false.
    /// </summary>
    public bool CraftingSlotCursorUp()
    {
        Debug.Log("Slot " + currentlySelectedSlot.ToString());
        if (currentlySelectedSlot == (craftingSlots.Count - 1) || currentlySelectedSlot == (craftingSlots.Count - 2))
        {
            currentlySelectedSlot--;
            craftingSlots[currentlySelectedSlot].SelectThisBox();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Any index below Count - 2, including -1, jumps straight to Count - 2, then on to the last
    /// box. With six boxes, slot 1 goes to 4, 4 goes to 5, and 5 returns false.
    /// </summary>
    public bool CraftingSlotCursorDown()
    {
        if (currentlySelectedSlot < craftingSlots.Count - 2)
        {
            currentlySelectedSlot = (craftingSlots.Count - 2);
            craftingSlots[currentlySelectedSlot].SelectThisBox();
            return true;
        }
        else if (currentlySelectedSlot == craftingSlots.Count - 2)
        {
            currentlySelectedSlot = (craftingSlots.Count - 1);
            craftingSlots[currentlySelectedSlot].SelectThisBox();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Turns off the highlight and the selected flag on every box without changing
    /// currentlySelectedSlot.
    /// </summary>
    public void ClearCraftingSlotSelections()
    {
        foreach (var slot in craftingSlots)
        {
            slot.selectedSlot.SetActive(false);
            slot.selectedItem = false;
        }
    }

    /// <summary>
    /// Tries to return every occupied entry, including the result in slot 5, to the inventory;
    /// items the inventory refuses stay on the bench. It leaves currentlySelectedSlot at 5 and
    /// cursorIsInCraftingMenu set to true.
    /// </summary>
    public void CleanUpSlots()
    {
        // Only refreshes collectedItemIDs so the IDs can be logged before the items move.
        CraftingList(craftingSlotItems[0].itemID, craftingSlotItems[1].itemID, craftingSlotItems[2].itemID, craftingSlotItems[3].itemID);
        for (int i = 0; i < collectedItemIDs.Length; i++)
        {
            Debug.Log("collectedID index " + i.ToString() + ":" + collectedItemIDs[i].ToString());
        }
        // checks all the items in the crafting bench and moves them back to inventory; the swap
        // goes from bench to inventory only while the cursor is on the bench side
        InventoryManager.Instance.cursorIsInCraftingMenu = true;
        // SwapCurrentSelectedItemSide reads currentlySelectedSlot, so the index is set to each
        // slot in turn before the call.
        for (int i = 0; i < 6; i++)
        {
            currentlySelectedSlot = i;
            if (craftingSlotItems[i].itemID != 0)
            {
                SwapCurrentSelectedItemSide();
            }
        }
        RefreshCraftingUI();
    }

    /// <summary>
    /// Moves one item in the direction given by cursorIsInCraftingMenu. It goes either from the
    /// selected bench slot into the inventory, or from the selected inventory box into the first
    /// free input slot.
    /// </summary>
    public void SwapCurrentSelectedItemSide()
    {
        if (InventoryManager.Instance.cursorIsInCraftingMenu)
        {
            if (craftingSlotItems[currentlySelectedSlot].itemID != 0)
            {
                // The bench slot is emptied only after the inventory accepts the item, so a
                // refused item stays where it was.
                if (InventoryManager.Instance.inventory.addItemToInventory(craftingSlotItems[currentlySelectedSlot]))
                {
                    RemoveItemFromCraftingSlots(currentlySelectedSlot);
                }
            }


        }
        else
        {
            int2 currentBoxCoords = InventoryManager.Instance.currSelectedBoxCoords;
            // items is read as a jagged grid, indexed first by x and then by y of the selected
            // box.
            Item selectedInventoryItem = InventoryManager.Instance.inventory.items[currentBoxCoords.x][currentBoxCoords.y];
            if (selectedInventoryItem.itemID != 0)
            {
                // A stack is split: a copy is trimmed down to one and placed on the bench, and the
                // original loses one only if a bench slot was free. A stack of 3 leaves 2 in the
                // inventory and 1 on the bench.
                if (selectedInventoryItem.stackSize > 1)
                {
                    Item itemToAdd = selectedInventoryItem.Copy();

                    while (itemToAdd.stackSize > 1)
                    {
                        itemToAdd.decreaseStackSize(1);
                    }

                    if (AddItemToCraftingSlots(itemToAdd))
                    {
                        selectedInventoryItem.decreaseStackSize(1);
                    }
                }
                else
                {
                    // A single item moves as the same object, and its inventory box is emptied
                    // only after a bench slot takes it.
                    if (AddItemToCraftingSlots(selectedInventoryItem))
                    {
                        // selectedInventoryItem specifically used here rather than itemToAdd, because we know the stackSize is just 1 here
                        InventoryManager.Instance.inventory.removeItemFromInventory(currentBoxCoords.x, currentBoxCoords.y);
                    }
                }
            }
        }
        InventoryManager.Instance.RefreshInventoryUI();
    }

    /// <summary>
    /// Fills the lowest empty slot among 0–3, so slots 4 and 5 never receive items here. Returns
    /// false when all four are taken, and callers then leave the inventory untouched.
    /// </summary>
    public bool AddItemToCraftingSlots(Item itemToAdd)
    {
        for (int i = 0; i < craftingSlotItems.Count && i < 4; i++)
        {
            if (craftingSlotItems[i].itemID == 0)
            {
                craftingSlotItems[i] = itemToAdd;
                UpdateCraftingItemSlot(i);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Swaps in a fresh empty Item at the same index, so the list keeps its length and no other
    /// slot index shifts. The removed item is returned to the caller.
    /// </summary>
    public Item RemoveItemFromCraftingSlots(int index)
    {
        Item itemToReturn = craftingSlotItems[index];

        craftingSlotItems.RemoveAt(index);
        craftingSlotItems.Insert(index, new Item("Empty", null, "", 0, 0, 0, null, ""));

        UpdateCraftingItemSlot(index);

        return itemToReturn;
    }

    /// <summary>
    /// Locale 0 is shown left to right and left aligned; locale 1 turns on right-to-left text and
    /// right alignment.
    /// </summary>
    public void RefreshCraftingItemDescription()
    {
        Debug.Log("Crafting Item Text Update");

        if (craftingSlotItems[5].itemID != 0 && Localization.currentLocaleID == 0)
        {
            craftedItemName.isRightToLeftText = false;
            craftedItemDescription.alignment = TextAlignmentOptions.Left;
            craftedItemName.text = craftingSlotItems[5].itemName;
            craftedItemDescription.text = craftingSlotItems[5].description;
        }
        else if (craftingSlotItems[5].itemID != 0 && Localization.currentLocaleID == 1)
        {
            craftedItemName.isRightToLeftText = true;
            craftedItemDescription.alignment = TextAlignmentOptions.Right;
            craftedItemName.text = craftingSlotItems[5].itemName;
            craftedItemDescription.text = craftingSlotItems[5].description;
        }
        else
        {
            // Any other locale, or an empty slot 5, blanks both labels and leaves text direction
            // and alignment as they were last set.
            craftedItemName.text = "";
            craftedItemDescription.text = "";
        }

    }

    /// <summary>
    /// Redraws every box, then re-highlights the selected one; an index of -1 skips the highlight.
    /// </summary>
    public void RefreshCraftingUI()
    {
        for (int i = 0; i < craftingSlots.Count; i++)
        {
            UpdateCraftingItemSlot(i);
        }


        if (currentlySelectedSlot >= 0 && currentlySelectedSlot < craftingSlotItems.Count)
        {
            craftingSlots[currentlySelectedSlot].SelectThisBox();
        }
    }

    /// <summary>
    /// Copies one entry of craftingSlotItems onto the box with the same index in craftingSlots;
    /// out-of-range indexes are ignored.
    /// </summary>
    public void UpdateCraftingItemSlot(int slot)
    {
        if (slot < 0 || slot >= craftingSlotItems.Count)
        {
            return;
        }

        Item itemInSlot = craftingSlotItems[slot];

        if (itemInSlot != null)
        {
            Debug.Log(itemInSlot.itemID);
            // An itemID of 0 shows the box's default icon instead of the item's sprite.
            craftingSlots[slot].image.sprite = itemInSlot.itemID != 0 ? itemInSlot.asset : craftingSlots[slot].defaultSlotIcon;
            // The count text is always written but shown only for stacks above one, so single
            // items display no number.
            craftingSlots[slot].itemQuantity.text = itemInSlot.stackSize.ToString();
            if (itemInSlot.stackSize > 1)
            {
                craftingSlots[slot].ShowItemQuantityNumber();
            }
            else
            {
                craftingSlots[slot].HideItemQuantityNumber();
            }
            // Only update item name and description for selected box
            if (slot == 5)
            {
                RefreshCraftingItemDescription();
            }
        }
        else
        {
            Debug.Log("Crafting slot is null at: " + slot.ToString());
        }
    }

    // Make the crafting list just numbers
    public int[] CraftingList(int itemID1, int itemID2, int itemID3, int itemID4)
    {
        // Allocates a fresh array on each call, stores it in collectedItemIDs and also returns it;
        // MakeItems and CleanUpSlots read the stored array.
        collectedItemIDs = new int[4];
        collectedItemIDs[0] = itemID1;
        collectedItemIDs[1] = itemID2;
        collectedItemIDs[2] = itemID3;
        collectedItemIDs[3] = itemID4;
        return collectedItemIDs;
    }

    // Check what items are in the crafting table
    public void MakeItems()
    {
        // create int to hold how many entries of each number has in the CraftingList
        int countWolfsbane = 0;
        int countSage = 0;
        int countMistletoe = 0;
        int countSwampLily = 0;
        int countGhoulHeart = 0;
        int countSword = 0;
        int countEmpty = 0;
        // Recipes look only at how many of each ID sit in slots 0–3, so the order of ingredients
        // in the slots does not matter.
        CraftingList(craftingSlotItems[0].itemID, craftingSlotItems[1].itemID, craftingSlotItems[2].itemID, craftingSlotItems[3].itemID);

        
        for (int y = 1; y < 5; y++)
        {
            countWolfsbane = collectedItemIDs.Count(w => w == 1);
            countSage = collectedItemIDs.Count(w => w == 2);
            countMistletoe = collectedItemIDs.Count(w => w == 3);
            countSwampLily = collectedItemIDs.Count(w => w == 4);
            countGhoulHeart = collectedItemIDs.Count(w => w == 5);
            countSword = collectedItemIDs.Count(w => w == 100);
            countEmpty = collectedItemIDs.Count(w => w == 0);
        }

        // A recipe is made only once any earlier result still in slot 5 has gone to the inventory;
        // a full inventory keeps it there, and nothing is made. An empty slot 5 (ID 0) always goes.
        // Sword (100) and mistletoe (3) with two empty slots. Besides the item, this also
        // sets the poison element on the equipped weapon.
        if (countSword == 1 && countMistletoe == 1 && countEmpty == 2 && InventoryManager.Instance.inventory.addItemToInventory(craftingSlotItems[5]))
        {
            // Reached with slots holding 100, 3, 0 and 0 in any order. The inventory add in the
            // condition runs only once the counts match, because && stops at the first false test.
            Debug.Log("POISON SWORD");
            // The removed items are discarded, so the ingredients are used up.
            for (int i = 0; i < 4; i++)
            {
                RemoveItemFromCraftingSlots(i);
            }
            //display name of item in
            if (Localization.currentLocaleID == 0)
            {
                Item poisonSword = new Item("Poison Sword", spriteAssets[0], "Your blade is dousted in the concentrated extract of mistletoe, giving it additional poison damage.", 1, 1, 101, new List<ItemCategories> { ItemCategories.Weapon, ItemCategories.All }, "Your blade is dousted in the concentrated extract of mistletoe, giving it additional poison damage.");
                //Display and add to codex
                craftingSlotItems[5] = poisonSword;
                // The same Item object is both placed in slot 5 and recorded in the codex.
                codexManager.AddItemCodex(poisonSword);
            }else if(Localization.currentLocaleID == 1)
            {
                Item poisonSword = new Item("חרב רעל", spriteAssets[0], "החרב שלך מכוסה בדבקון, מה שמעניק לה נזק רעל.", 1, 1, 101, new List<ItemCategories> { ItemCategories.Weapon, ItemCategories.All }, "החרב שלך מכוסה בדבקון, מה שמעניק לה נזק רעל.");
                //Display and add to codex
                craftingSlotItems[5] = poisonSword;
                codexManager.AddItemCodex(poisonSword);
            }
            // This runs outside the locale branches, so the weapon change applies in any language.
            isPoisoned = true;
            Weapon poisonWeapon = PlayerCharacter.Singleton.eqippedWeapon;
            // Replaces the weapon's whole element list with ToxicM alone, dropping any element it
            // had, then hands the weapon back through SetEquippedWeapon.
            poisonWeapon.weaponElements = new List<ElementalType> { ElementalType.ToxicM };
            PlayerCharacter.Singleton.SetEquippedWeapon(poisonWeapon);
        }
        else if (countWolfsbane == 2 && countMistletoe == 1 && countEmpty == 1 && InventoryManager.Instance.inventory.addItemToInventory(craftingSlotItems[5]))
        {
            // Reached with two of ID 1, one of ID 3 and one empty slot, for example slots holding
            // 1, 3, 1 and 0.
            Debug.Log("HEALTH POTION");
            for (int i = 0; i < 4; i++)
            {
                RemoveItemFromCraftingSlots(i);
            }
            //display name of item in
            if (Localization.currentLocaleID == 0)
            {
                Item healthPotion = new Item("Health Potion", spriteAssets[1], "A healing elixir to help bolster your strength.", 5, 1, 200, new List<ItemCategories> { ItemCategories.Potion, ItemCategories.Consumable, ItemCategories.All }, "A healing elixir to help bolster your strength.");
                //Display and add to codex
                craftingSlotItems[5] = healthPotion;
                codexManager.AddItemCodex(healthPotion);
            }else if (Localization.currentLocaleID == 1)
            {
                Item healthPotion = new Item("שיקוי בריאות", spriteAssets[1], "סם מרפא שיעזור לחזק את הכוח שלך.", 5, 1, 200, new List<ItemCategories> { ItemCategories.Potion, ItemCategories.Consumable, ItemCategories.All }, "סם מרפא שיעזור לחזק את הכוח שלך.");
                //display and add codex
                craftingSlotItems[5] = healthPotion;
                codexManager.AddItemCodex(healthPotion);
            }

        }
        else if (countGhoulHeart == 1 && countWolfsbane == 1 && countSage == 1 && countSwampLily == 1 && InventoryManager.Instance.inventory.addItemToInventory(craftingSlotItems[5]))
        {
            // Reached with one each of IDs 5, 1, 2 and 4, so all four input slots are full.
            Debug.Log("MONSTER POTION");
            for (int i = 0; i < 4; i++)
            {
                RemoveItemFromCraftingSlots(i);
            }
            //display name of item in
            if(Localization.currentLocaleID == 0)
            {
                Item monsterPotion = new Item("Monster Potion", spriteAssets[2], "An odd mix of nature and monstrosity. It doesn't look very appetizing...", 5, 1, 201, new List<ItemCategories> { ItemCategories.Potion, ItemCategories.Consumable, ItemCategories.All }, "An odd mix of nature and monstrosity. It doesn't look very appetizing...");
                //display and add to codex
                craftingSlotItems[5] = monsterPotion;
                codexManager.AddItemCodex(monsterPotion);
            }else if (Localization.currentLocaleID == 1)
            {
                Item monsterPotion = new Item("שיקוי מפלצת", spriteAssets[2], "שילוב מוזר של טבע ומפלצתיות. זה לא נראה מאוד מעורר תיאבון...", 5, 1, 201, new List<ItemCategories> { ItemCategories.Potion, ItemCategories.Consumable, ItemCategories.All }, "שילוב מוזר של טבע ומפלצתיות. זה לא נראה מאוד מעורר תיאבון...");
                // display and add codex
                craftingSlotItems[5] = monsterPotion;
                codexManager.AddItemCodex(monsterPotion);
            }

        }
        else
        {
            // With no match, every slot, including slot 5, is left unchanged.
            Debug.Log("NOTHING WAS MADE");
        }

        // Redrawing every box also refreshes the result labels through slot 5.
        for (int i = 0; i < craftingSlots.Count; i++)
        {
            UpdateCraftingItemSlot(i);
        }

        //Show on the text box what item was created above
        InventoryManager.Instance.RefreshInventoryUI();
    }
}
