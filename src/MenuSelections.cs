/*
 * Routes player input to the game's five menus and keeps at most one of them open at a time. Each
 * frame, Update reads the UserInput singleton and decides which menu to open, close or act on. It
 * then calls SwitchMenu, which closes the previous menu and records the new one in
 * currentActiveMenu; the caller follows with that menu's own ToggleMenu to show it. The crafting
 * table and tip board are told whenever the state changes between no menu and some menu.
 * UpdateScreenInfoText then sets the header labels and button visibility from currentActiveMenu.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DungeonLevels;

public class MenuSelections : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the first instance; any later copy removes its own component.
    /// </summary>
    public static MenuSelections Instance { get; private set; }

    private PauseController pauseController;
    private InventoryManager inventoryManager;
    private CodexManager codexManager;
    private CraftingTable craftingTable;
    private TipBoard tipBoard;

    public GameObject inventoryMenu;
    public GameObject codexMenu;
    public GameObject pauseMenu;
    public GameObject craftingMenu;
    public GameObject tipMenu;

    /// <summary>
    /// Null when no menu is open; it is compared by reference against the five menu fields
    /// throughout.
    /// </summary>
    GameObject currentActiveMenu;

    public TextMeshProUGUI titleText;
    public TextMeshProUGUI exitText;
    public TextMeshProUGUI leftMenuText;
    public TextMeshProUGUI rightMenuText;
    public TextMeshProUGUI collectedItemText;

    public Button leftButton;
    public Button rightButton;


    // Start is called before the first frame update
    void Start()
    {
        // Each lookup takes the first matching object in the scene; Update and SwitchMenu assume
        // all five exist.
        pauseController = FindObjectOfType<PauseController>();
        inventoryManager = FindObjectOfType<InventoryManager>();
        codexManager = FindObjectOfType<CodexManager>();
        craftingTable = FindObjectOfType<CraftingTable>();
        tipBoard = FindObjectOfType<TipBoard>();
        currentActiveMenu = null;

        // Hidden at start; Update recomputes visibility every frame while the player is alive.
        Cursor.visible = false;


        UpdateScreenInfoText();
    }

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }

        if (Instance != this)
        {
            // Destroys only this component, not its GameObject.
            Destroy(this);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // While the player is dead, only the left/right menu buttons and the label refresh below
        // still run.
        if(PlayerCharacter.Singleton.IsAlive()) 
        {
            if (SceneTransitionData.Instance != null && SceneTransitionData.Instance.UseTwoHandedControls)
            {
                // The cursor shows only with two-handed controls and some menu open.
                Cursor.visible = currentActiveMenu != null;
            }
            else
            {
                Cursor.visible = false;
            }
            
            // If interact button just pressed act on the currently open menu

            if (UserInput.Singleton.interactButtonJustPressed && currentActiveMenu == craftingMenu) 
            {
                // Slot 4 acts as the make button; any other slot calls
                // SwapCurrentSelectedItemSide.
                if (craftingTable.currentlySelectedSlot == 4)
                {
                    craftingTable.MakeItems();
                }
                else
                {
                    craftingTable.SwapCurrentSelectedItemSide();
                }
            }
            else if (UserInput.Singleton.interactButtonJustPressed && currentActiveMenu == inventoryMenu)
            {
                inventoryManager.ConsumeItem(inventoryManager.currSelectedBoxCoords);
            }


            // if escape is pressed while a menu is open, close that menu
            // else if no menu is open, open the pause menu
            if (UserInput.Singleton.pauseButtonJustPressed)
            {
                if (currentActiveMenu != null)
                {
                    // Passing the open menu itself makes SwitchMenu close everything.
                    SwitchMenu(currentActiveMenu);
                }
                else
                {
                    // SwitchMenu only updates state; the ToggleMenu call afterwards is what opens
                    // the pause menu.
                    SwitchMenu(pauseMenu);
                    pauseController.ToggleMenu();
                }
            }
            // inventory button or in controller the left menu button opens the inventory menu if it is not already open
            if (UserInput.Singleton.inventoryButtonJustPressed && currentActiveMenu != inventoryMenu)
            {
                // From another menu, SwitchMenu first closes that one, e.g. when going from the
                // codex to the inventory.
                SwitchMenu(inventoryMenu);
                inventoryManager.ToggleMenu();
            }

            // if the player is able to craft pressing e will open crafting menu
            if (UserInput.Singleton.interactButtonJustPressed && craftingTable.IsPlayerInRange() && currentActiveMenu == null)
            {
                // The interact handlers above need the crafting or inventory menu open, and this
                // one needs none, so one press either acts on a menu or opens one. If the crafting
                // table and tip board are both in range, crafting opens and the tip check below
                // fails, because a menu is now open.
                SwitchMenu(craftingMenu);
                craftingTable.ToggleMenu();
            }

            if(UserInput.Singleton.interactButtonJustPressed && tipBoard.IsPlayerInRange() && currentActiveMenu == null)
            {
                SwitchMenu(tipMenu);
                tipBoard.ToggleMenu();
            }


            // This is an else-if chain, so only one direction is handled per frame, with up taking
            // priority.
            if (UserInput.Singleton.UICursorUpJustPressed && currentActiveMenu == inventoryMenu)
            {
                inventoryManager.MoveInventoryCursorUp();
            }
            else if (UserInput.Singleton.UICursorDownJustPressed && currentActiveMenu == inventoryMenu)
            {
                inventoryManager.MoveInventoryCursorDown();
            }
            else if(UserInput.Singleton.UICursorLeftJustPressed && currentActiveMenu == inventoryMenu)
            {
                inventoryManager.MoveInventoryCursorLeft();
            } 
            else if (UserInput.Singleton.UICursorRightJustPressed && currentActiveMenu == inventoryMenu)
            {
                inventoryManager.MoveInventoryCursorRight();
            }

            // For moving around in the crafting menu
            if (UserInput.Singleton.UICursorUpJustPressed && currentActiveMenu == craftingMenu)
            {
                // The crafting menu moves the same inventory cursor.
                inventoryManager.MoveInventoryCursorUp();
            }
            else if (UserInput.Singleton.UICursorDownJustPressed && currentActiveMenu == craftingMenu)
            {
                inventoryManager.MoveInventoryCursorDown();
            }
            else if (UserInput.Singleton.UICursorLeftJustPressed && currentActiveMenu == craftingMenu)
            {
                inventoryManager.MoveInventoryCursorLeft();
            }
            else if (UserInput.Singleton.UICursorRightJustPressed && currentActiveMenu == craftingMenu)
            {
                // When moving right returns false and the cursor is still on the inventory side,
                // it jumps to the crafting table.
                if (!inventoryManager.MoveInventoryCursorRight())
                {
                    if (!inventoryManager.cursorIsInCraftingMenu)
                    {
                        inventoryManager.MoveCursorToCraftingTable(true);
                    }
                }
            }
        }
        // The left and right buttons step through pause, inventory and codex in that order. They
        // are ignored inside any settings screen and do not depend on the player being alive.
        if(UserInput.Singleton.menuLeftUIButtonJustPressed && !pauseController.inAnySettings()) 
        {
            if (currentActiveMenu == inventoryMenu)
            {
                SwitchMenu(pauseMenu);
                pauseController.ToggleMenu();
            }
            else if (currentActiveMenu == codexMenu)
            {
                SwitchMenu(inventoryMenu);
                inventoryManager.ToggleMenu();
            }
        }
        if(UserInput.Singleton.menuRightUIButtonJustPressed && !pauseController.inAnySettings()) 
        {
            if (currentActiveMenu == inventoryMenu)
            {
                SwitchMenu(codexMenu);
                codexManager.ToggleMenu();
            }
            else if (currentActiveMenu == pauseMenu)
            {
                SwitchMenu(inventoryMenu);
                inventoryManager.ToggleMenu();
            }
        }

        // Runs every frame, so the labels follow any menu change made earlier in this Update.
        UpdateScreenInfoText();
    }

    private void UpdateScreenInfoText()
    {
        if (currentActiveMenu == inventoryMenu)
        {
            titleText.text = "Inventory";
            leftMenuText.text = "Pause";
            rightMenuText.text = "Codex";
        }
        else if (currentActiveMenu == codexMenu)
        {
            // rightMenuText keeps its old text here, but the right button is hidden for the codex
            // below.
            titleText.text = "Codex";
            leftMenuText.text = "Inventory";
        }
        else if (currentActiveMenu == pauseMenu)
        {
            // The title and left label are not reset here, but both are hidden for the pause menu
            // below.
            rightMenuText.text = "Inventory";
        }
        else if (currentActiveMenu == craftingMenu)
        {
            titleText.text = "Crafting";
        }
        else
        {
            // Also reached with the tip menu open, so the tip menu shows an empty title.
            titleText.text = "";
            leftMenuText.text = "";
            rightMenuText.text = "";
        }

        titleText.gameObject.SetActive(currentActiveMenu != null && currentActiveMenu != pauseMenu);
        exitText.gameObject.SetActive(currentActiveMenu != null);
        // The left button appears only for the inventory and codex, and the right button only for
        // the inventory and pause menus outside settings.
        leftButton.gameObject.SetActive(currentActiveMenu != null && currentActiveMenu != pauseMenu && currentActiveMenu != craftingMenu && currentActiveMenu != tipMenu);
        rightButton.gameObject.SetActive(currentActiveMenu != null && currentActiveMenu != codexMenu && currentActiveMenu != craftingMenu && currentActiveMenu != tipMenu && !pauseController.inAnySettings());
    }

    private void SwitchMenu(GameObject newMenu)
    {
        // Any menu change hides the collected-item message.
        if(collectedItemText.gameObject.activeSelf)
        {
            collectedItemText.gameObject.SetActive(false);
        }
        
        // Switch the menu to the new menu being opened
        if (currentActiveMenu != newMenu)
        {
            // Going from no menu to some menu notifies the crafting table and tip board; switching
            // between two menus only closes the old one.
            if (currentActiveMenu == null)
            {
                craftingTable.SetAnyMenuOpen(true);
                tipBoard.SetAnyMenuOpen(true);
            }
            else
            {
                // Must run before currentActiveMenu is reassigned, since DeactivateMenu acts on
                // the current value.
                DeactivateMenu();
            }
            currentActiveMenu = newMenu;
            Debug.Log("Activating new menu: " + newMenu.name);
            
        }
        else
        {
            // If choosing the same menu again all menus are closed
            DeactivateMenu();
            craftingTable.SetAnyMenuOpen(false);
            tipBoard.SetAnyMenuOpen(false);
            // Choosing the already-open menu resets the state to no menu.
            currentActiveMenu = null;

        }
    }

    // Simple switch case that deactivates a menu (inventory, pause, codex, crafting, tips) depending on which one is open right now.
    private void DeactivateMenu()
    {
        // Calls the same ToggleMenu that callers use to open the current menu.
        if (currentActiveMenu == inventoryMenu)
        {
            inventoryManager.ToggleMenu();
        }
        else if (currentActiveMenu == pauseMenu)
        {
            pauseController.ToggleMenu();
        }
        else if (currentActiveMenu == codexMenu)
        {
            codexManager.ToggleMenu();
        }
        else if (currentActiveMenu == craftingMenu)
        {
            craftingTable.ToggleMenu();
        }
        else if (currentActiveMenu == tipMenu)
        {
            tipBoard.ToggleMenu();
        }
        // Reads currentActiveMenu.name, so this needs a menu to be open.
        Debug.Log("Deactivating current menu: " + currentActiveMenu.name);
    }

    // Tells everyone if a menu is active or not, used for cancelling the pausing when an active menu is open at the time.
    public bool IsAnyMenuActive()
    {
        return currentActiveMenu != null;
    }


}
