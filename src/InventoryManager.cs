using System.Collections.Generic;
using UnityEngine;
using TMPro;
using Unity.Mathematics;
using System.Collections;
using UnityEngine.UI;


/// <summary>
/// Owns the inventory grid UI, the item info panel and the queue of pickup messages. UIInventory is
/// indexed [column][row], the same as Inventory.items.
/// </summary>
public class InventoryManager : MonoBehaviour
{
    public static InventoryManager Instance { get; private set; }
    public Inventory inventory;
    public Localization localization;

    public TextMeshProUGUI collectedItemText;
    public Animator collectedItemAnimator;
    private Queue<string> collectedItemQueue = new Queue<string>();
    

    private List<List<InventoryItemSlot>> UIInventory;

    public GameObject inventoryMenu;
    private GameObject slotArea;
    public GameObject inventorySlotArea;
    public GameObject itemSlotPrefab;
    private bool menuActive;
    public int itemSlotCount;

    public TextMeshProUGUI ConsumeText;
    public Image selectedItemImage;
    public Sprite blankImage;
    public TextMeshProUGUI selectedItemDescription;
    public TextMeshProUGUI selectedItemName;

    public bool allowedToMoveCursor = true;
    public int2 currSelectedBoxCoords;

    public bool cursorIsInCraftingMenu;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        // A second manager removes only this component, and Instance keeps pointing at the first
        // one.
        if(Instance != this)
        {
            Destroy(this);
        }
    }

    void Start()
    {
        slotArea = inventorySlotArea;
        inventory = PlayerCharacter.Singleton.inventory;
        currSelectedBoxCoords = new int2(0,0);

        UIInventory = new List<List<InventoryItemSlot>>();

        //TMPRO-Hebrew
        if (Localization.currentLocaleID == 1)
        {
            collectedItemText.isRightToLeftText = true;
        }

        collectedItemText.gameObject.SetActive(false);
        ResetPlayerInventoryUI();
        DeselectAllSlots();
        // ResetPlayerInventoryUI must run before this, since it builds the slot lists; indexing
        // [0][0] on an empty list throws.
        UIInventory[0][0].SelectThisBox();
    }

    public void ShowCollectedItemText(string itemName, int quantity)
    {
        if (Localization.currentLocaleID == 0)
        {
            string message = $"Collected: {itemName} (x{quantity})";
            collectedItemQueue.Enqueue(message);
        }
        // TMPRO-Hebrew
        if (Localization.currentLocaleID == 1)
        {
            string message = $"ףסאנ: {itemName} (x{quantity})";
            collectedItemQueue.Enqueue(message);
        }

        // When a message is already showing, the new one is only queued; the running coroutine
        // shows it next, and no new coroutine starts on this call.
        if (collectedItemText.gameObject.activeSelf)
        {
            return;
        }
        // Now, if we're not paused, we display some text
        if (!IsAnyMenuActive())
        {
            StartCoroutine(DisplayNextCollectedItem());
        }
    }

    private bool IsAnyMenuActive()
    {
        return MenuSelections.Instance.IsAnyMenuActive();
    }

    /// <summary>
    /// Shows queued messages one at a time. Each one is visible for 2 seconds, then fades for 0.5
    /// seconds; the fade takes 1 second, so it is cut off partway.
    /// </summary>
    private IEnumerator DisplayNextCollectedItem()
    {
        while (collectedItemQueue.Count > 0)
        {
            collectedItemText.gameObject.SetActive(true);
            collectedItemText.text = collectedItemQueue.Dequeue();
            if (collectedItemAnimator != null)
            {
                collectedItemAnimator.SetTrigger("itemCollection");
            }
            yield return new WaitForSeconds(2);
            collectedItemText.CrossFadeAlpha(0, 1, false);

            yield return new WaitForSeconds(0.5f);
            collectedItemText.gameObject.SetActive(false);
            // Alpha is reset to full with no fade duration, so the next message starts fully
            // visible.
            collectedItemText.CrossFadeAlpha(1, 0, false);
        }
    }

    /// <summary>
    /// Destroys and rebuilds every slot object in slotArea, then reselects currSelectedBoxCoords.
    /// Those coordinates must still fit inside the grid's columns and rows.
    /// </summary>
    public void ResetPlayerInventoryUI()
    {
        //Destroy existing boxes
        foreach (Transform t in slotArea.transform)
        {
            // Destroy takes effect at the end of the frame, so the old children are still present
            // while the new slots are added.
            Destroy(t.gameObject);
        }

        //Clear current lists
        for (int i = 0; i < UIInventory.Count; i++)
        {
            UIInventory[i].Clear();
        }
        UIInventory.Clear();


        //Create the columns and rows for the 2D structure and slots
        for (int x = 0; x < inventory.columns; x++)
        {
            UIInventory.Add(new List<InventoryItemSlot>());

            for (int y = 0; y < inventory.rows; y++)
            {
                //Instantiate a new slot
                var newSlot = Instantiate(itemSlotPrefab, slotArea.transform).GetComponent<InventoryItemSlot>();

                newSlot.coordinates = new int2(x, y); // Coordinates are (column, row), matching UIInventory[col][row]
                UIInventory[x].Add(newSlot);
                itemSlotCount = inventory.columns * inventory.rows;
            }
        }

        //Fill the inventory
        for (int x = 0; x < inventory.columns; x++)
        {
            for (int y = 0; y < inventory.rows; y++)
            {
                UpdateUISlot(x, y);
            }
        }

        UIInventory[currSelectedBoxCoords.x][currSelectedBoxCoords.y].SelectThisBox();
    }

    /* This does not handle if the user changes width of the screen (i.e splitting or making full screen)
       In which case the inventory goes -> upper left corner */
    public void ToggleMenu()
    {
        menuActive = !menuActive;
        inventoryMenu.SetActive(menuActive);

        if (!menuActive && ConsumeText.gameObject.activeSelf)
        {
            ConsumeText.gameObject.SetActive(false);
        }
        // If we're opening the inventory, refresh all of the values in inventory and reselect the current slot.
        if (menuActive)
        {
            // Opening the menu rebuilds the whole grid through SetCustomInventorySlotArea, so slot
            // contents are current when the menu appears.
            Instance.SetCustomInventorySlotArea(inventorySlotArea);
            MoveCursorToCraftingTable(false);
            UIInventory[currSelectedBoxCoords.x][currSelectedBoxCoords.y].SelectThisBox();
        }

        // Pausing through timeScale also makes UserInput switch to menu controls on the next
        // frame.
        Time.timeScale = menuActive ? 0 : 1;
    }

    public void ConsumeItem(int2 coords)
    {
        // Items not handled by ID below are ignored. Healing items do nothing at full health and
        // are not used up.
        if (inventory.items[coords.x][coords.y].itemID == 2) // sage
        {
            if (PlayerCharacter.Singleton.currentHealth == PlayerCharacter.Singleton.maxHealth) // don't heal if no damage taken
            {
                return;
            }
            PlayerCharacter.Singleton.Heal(30, false);

            // One item is taken off a stack of 2 or more; the last one clears the slot entirely.
            if (inventory.items[coords.x][coords.y].stackSize >= 2) // this accomodates stacking since it must be > 0 for regen
            {
                inventory.items[coords.x][coords.y].decreaseStackSize();
            }
            else
            {
                inventory.removeItemFromInventory(coords.x, coords.y);
            }
            RefreshInventoryUI();
        }
        else if (inventory.items[coords.x][coords.y].itemID == 200) // health potion
        {
            if (PlayerCharacter.Singleton.currentHealth == PlayerCharacter.Singleton.maxHealth) // don't heal if no damage taken
            {
                return;
            }
            PlayerCharacter.Singleton.Heal(80, false);

            if (inventory.items[coords.x][coords.y].stackSize >= 2)  // this accomodates stacking since it must be > 0 for regen
            {
				// Stacking functionality simple
				inventory.items[coords.x][coords.y].decreaseStackSize();
            }
            else
            {
                inventory.removeItemFromInventory(coords.x, coords.y);
            }
            RefreshInventoryUI();
        }
        else if (inventory.items[coords.x][coords.y].itemID == 201)
        {
            //Special * Increases max health by 40
            PlayerCharacter.Singleton.IncreaseMaxHealth(40);

            //Special * Increases power by 20% (100%->120%)
            Weapon equippedWeapon = PlayerCharacter.Singleton.eqippedWeapon;
            // Each use multiplies damage again, so two uses give 1.2 × 1.2 = 1.44 times the base
            // damage.
            equippedWeapon.damage = equippedWeapon.damage * 1.2f;
            PlayerCharacter.Singleton.SetEquippedWeapon(equippedWeapon);

            
            if (inventory.items[coords.x][coords.y].stackSize >= 2)  // this accomodates stacking since it must be > 0 for regen
            {
				// Stacking functionality simple
				inventory.items[coords.x][coords.y].decreaseStackSize();
            }
            else
            {
                inventory.removeItemFromInventory(coords.x, coords.y);
            }
            RefreshInventoryUI();
        }
    }

    public void DisplaySlotInfo(int col, int row)
    {
        //If slot exists
        var item = inventory.items[col][row];
        if (item != null)
        {
            //If asset has a sprite assign it or use the blank sprite(blank.png)
            if (item.asset != null)
            {
                selectedItemImage.sprite = item.asset;
            }
            else
            {
                selectedItemImage.sprite = blankImage;

            }
            // A description of null shows as blank; an empty string is shown as it is.
            if (item.description != null && Localization.currentLocaleID == 0) 
            {
                selectedItemDescription.isRightToLeftText = false;
                selectedItemDescription.alignment = TextAlignmentOptions.MidlineLeft;
                selectedItemDescription.text = item.description;
            }
            else if (item.description != null && Localization.currentLocaleID == 1)
            {
                //Hebrew
                //TMPRO-Hebrew
                selectedItemDescription.isRightToLeftText = true;
                selectedItemDescription.alignment = TextAlignmentOptions.MidlineRight;
                selectedItemDescription.text = item.description;
            }
            else
            {
                selectedItemDescription.text = "";
            }
            // "Empty" is the default name from the Item constructor, so blank slots show no name.
            if (item.itemName != "Empty" && Localization.currentLocaleID == 0)
            {
                selectedItemName.isRightToLeftText = false;
                selectedItemName.text = item.itemName;
            }
            else if (item.itemName != "Empty" && Localization.currentLocaleID == 1)
            {
                //TMPRO-Hebrew
                selectedItemName.isRightToLeftText = true;
                selectedItemName.text = item.itemName;
            }
            else
            {
                selectedItemName.text = "";
            }


            if (item.itemTypes != null && item.itemTypes.Contains(ItemCategories.Consumable))
            {
                // consume prompt on item selection
                if (menuActive)
                {
                    ConsumeText.gameObject.SetActive(true);
                }
                else
                {
                    ConsumeText.gameObject.SetActive(false);
                }
            }
            else
            {
                ConsumeText.gameObject.SetActive(false);
            }
        }
        else
        {
            Debug.Log("Inventory slot is empty at: " + col + ", " + row);
        }
    }

    // Let's update our inventory storage and visuals
    public void RefreshInventoryUI()
    {
        for (int x = 0; x < inventory.columns; x++)
        {
            for (int y = 0; y < inventory.rows; y++)
            {
                UpdateUISlot(x, y);
            }
        }

        // Only update the selected box if the cursor is not hovering over the crafting table
        if (!cursorIsInCraftingMenu)
        {
            UIInventory[currSelectedBoxCoords.x][currSelectedBoxCoords.y].SelectThisBox();
        }
    }

    /// <summary>
    /// Up and down move along x (columns) and left and right move along y (rows), because the grid
    /// is stored [column][row].
    /// </summary>
    public bool MoveInventoryCursorUp()
    {
        // if the user is in the crafting area, we need to call the crafting manager's up
        if (cursorIsInCraftingMenu)
        {
            return CraftingTable.Instance.CraftingSlotCursorUp();
        }
        if (!allowedToMoveCursor)
        {
            return false;
        }
        if (this.currSelectedBoxCoords.x > 0)
        {
            UIInventory[currSelectedBoxCoords.x - 1][currSelectedBoxCoords.y].SelectThisBox();
            return true;
        }
        else
        {
            Debug.Log("Currently Selected Coords" + currSelectedBoxCoords);
            return false;
        }
    }

    public bool MoveInventoryCursorDown()
    {
        // if the user is in the crafting area, we need to call the crafting manager's down
        if (cursorIsInCraftingMenu)
        {
            return CraftingTable.Instance.CraftingSlotCursorDown();
        }
        if (!allowedToMoveCursor)
        {
            return false;
        }
        if (this.currSelectedBoxCoords.x < inventory.columns - 1)
        {
            UIInventory[currSelectedBoxCoords.x + 1][currSelectedBoxCoords.y].SelectThisBox();
            return true;
        }
        else
        {
            Debug.Log("Currently Selected Coords" + currSelectedBoxCoords);
            return false;
        }
    }

    public bool MoveInventoryCursorLeft()
    {
        // if the user is in the crafting area, we need to call the crafting manager's left
        if (cursorIsInCraftingMenu)
        {
            // When the crafting table reports it can't move further left, this returns true before
            // any grid move. When it can move, control falls through to the grid checks below.
            if (CraftingTable.Instance.CraftingSlotCursorLeft() == false)
            {
                return true;
            }
        }
        if (!allowedToMoveCursor)
        {
            return false;
        }
        if (this.currSelectedBoxCoords.y > 0)
        {
            UIInventory[currSelectedBoxCoords.x][currSelectedBoxCoords.y - 1].SelectThisBox();
            return true;
        }
        else
        {
            Debug.Log("Currently Selected Coords" + currSelectedBoxCoords);
            return false;
        }
    }

    public bool MoveInventoryCursorRight()
    {
        // if the user is in the crafting area, we need to call the crafting manager's right
        if (cursorIsInCraftingMenu)
        {
            CraftingTable.Instance.CraftingSlotCursorRight();
        }
        if (!allowedToMoveCursor)
        {
            return false;
        }
        if (this.currSelectedBoxCoords.y < inventory.rows - 1)
        {
            UIInventory[currSelectedBoxCoords.x][currSelectedBoxCoords.y + 1].SelectThisBox();
            return true;
        }
        else
        {
            Debug.Log("Currently Selected Coords" + currSelectedBoxCoords);
            return false;
        }
    }

    public void MoveCursorToCraftingTable(bool moveToCrafting)
    {
        if (moveToCrafting)
        {
            this.cursorIsInCraftingMenu = true;
            this.allowedToMoveCursor = false;
            // Enters crafting by asking the table to move right, which selects its slot through
            // the table's own code.
            CraftingTable.Instance.CraftingSlotCursorRight();
        }
        else
        {
            // Reselecting a grid slot clears crafting state through SelectThisBox, and then the
            // flags are set explicitly.
            UIInventory[currSelectedBoxCoords.x][currSelectedBoxCoords.y].SelectThisBox();
            this.cursorIsInCraftingMenu = false;
            this.allowedToMoveCursor = true;
        }
    }

    private void printcoords()
    {
        Debug.Log("Currently Selected Coords" + currSelectedBoxCoords);
    }

    //Update a slot in the inventory at the given coords
    public void UpdateUISlot(int col, int row)
    {
        var item = inventory.items[col][row];
        if (item != null) //Probably redundant but this forbids from putting items in inventory without initializing with value
        {
            // An item ID of 0 marks an empty slot, which shows the slot's default icon.
            UIInventory[col][row].image.sprite = item.itemID != 0 ? item.asset : UIInventory[col][row].defaultSlotIcon;
            UIInventory[col][row].itemQuantity.text = item.stackSize.ToString();

            // The count is shown only for stacks of more than one.
            if (item.stackSize > 1)
            {
                UIInventory[col][row].ShowItemQuantityNumber();
            }
            else
            {
                UIInventory[col][row].HideItemQuantityNumber();
            }
        }
        else
        {
            Debug.Log("Inventory slot is empty at: " + col + ", " + row);
        }
    }

    public void SetCustomInventorySlotArea(GameObject customInventorySlotArea)
    {
        Debug.Log("Inventory Area Set From: " + slotArea.name);
        slotArea = customInventorySlotArea;
        Debug.Log("Inventory Area Set To: " + slotArea.name);
        ResetPlayerInventoryUI();
    }

    public void DeselectAllSlots()
    {
        foreach (var column in UIInventory)
        {
            foreach (var slot in column)
            {
                slot.selectedSlot.SetActive(false);
                slot.selectedItem = false;
            }
        }
    }
}
