/*
 * Reads the Input System each frame and exposes button and stick state as read-only properties for
 * other scripts to poll. Awake picks the one-handed or two-handed action asset from
 * SceneTransitionData, falling back to one-handed, and each choice re-caches every InputAction by
 * name from the new asset. Update then derives the mode from Time.timeScale, switching the
 * PlayerInput action map when it differs, and refreshes only that mode's properties. The
 * properties of the other mode keep whatever they held on their last refreshed frame.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using TMPro;
using DungeonLevels;

public class UserInput : MonoBehaviour
{
    /// <summary>
    /// One value per action map; Update keeps this in step with Time.timeScale.
    /// </summary>
    private enum InputControlsState
    {
        InGame,
        UI,
    }

    //This class is a button input manager for the game. It contains methods to get certain input and be used in different scripts by referencing
    //Just create a reference in ur script and type

    public static UserInput Singleton { get; private set; } //global reference to the script

    /// <summary>
    /// moveInput and the properties below it, down to dodgeJustPressed, are written only while in
    /// the InGame state.
    /// </summary>
    public Vector2 moveInput { get; private set; }
    public float horizontalMovement { get; private set; }
    public float verticalMovement { get; private set; }
    public bool attackJustPressed { get; private set; }
    public bool blockBeingHeld { get; private set; }
    public bool blockJustReleased { get; private set; }
    public bool dodgeJustPressed { get; private set; }
    /// <summary>
    /// These three are written in both states, from the InGame actions or from their UI
    /// counterparts.
    /// </summary>
    public bool inventoryButtonJustPressed { get; private set; }
    public bool interactButtonJustPressed { get; private set; }
    public bool pauseButtonJustPressed { get; private set; }

    /// <summary>
    /// These and the cursor properties below are written only in the UI state, so after unpausing
    /// each keeps its value from the last paused frame.
    /// </summary>
    public bool menuLeftUIButtonJustPressed { get; private set; }
    public bool menuRightUIButtonJustPressed { get; private set; }

    public bool UICursorUpJustPressed { get; private set; }
    public bool UICursorDownJustPressed { get; private set; }
    public bool UICursorLeftJustPressed { get; private set; }
    public bool UICursorRightJustPressed { get; private set; }

    /// <summary>
    /// Taken from a PlayerInput component on the same GameObject; every cached action is looked up
    /// through its actions.
    /// </summary>
    private PlayerInput PlayerInputItem;
    public InputActionAsset OneHandedControls;
    public InputActionAsset TwoHandedControls;
    /// <summary>
    /// When true, the one-handed setup keeps the mouse cursor visible and confined instead of
    /// locked and hidden.
    /// </summary>
    public bool sceneNeedsMouseAsBackup;


    private string UIMapName;
    private string InGameMapName;
    /// <summary>
    /// Static, so it is shared by every instance of the class, including a duplicate being
    /// destroyed.
    /// </summary>
    private static InputControlsState state;

    private InputAction movementAction;
    private InputAction attackAction;
    private InputAction blockAction;
    private InputAction dodgeAction;
    private InputAction inventoryAction;
    private InputAction pauseAction;
    private InputAction interactAction;

    private InputAction UIMenuLeftAction;
    private InputAction UIMenuRightAction;
    private InputAction UIInventoryAction;
    private InputAction UIPauseAction;
    private InputAction UIInteractAction;

    private InputAction UIUpAction;
    private InputAction UIDownAction;
    private InputAction UILeftAction;
    private InputAction UIRightAction;

    [SerializeField] private TextMeshProUGUI controlsText;

    private void Awake()
    {
        //Singleton stuff
        if (Singleton != null && Singleton != this)
        {
            // Destroy removes only this component, and not until the end of the frame, so the rest
            // of Awake still runs for a duplicate.
            Destroy(this);
        }
        else
        {
            Singleton = this;
        }

        //Get component
        PlayerInputItem = GetComponent<PlayerInput>();

        //Setup inputs
        InGameMapName = "InGame";
        UIMapName = "UI";

        // The stored choice from SceneTransitionData carries the control scheme across scenes;
        // without that object the one-handed asset is used.
        if (SceneTransitionData.Instance != null)
        {
            if (SceneTransitionData.Instance.UseTwoHandedControls)
                SetTwoHandedControls();
            else SetOneHandedControls();
        }
        else SetOneHandedControls();

        // Awake always starts in the InGame state; the first Update corrects it if time is already
        // paused.
        state = InputControlsState.InGame;
        PlayerInputItem.ActivateInput();
    }

    // Update which input mode we're in (unpaused game vs paused any menu)
    // Whenever timeScale = 0, we're always in pause state (in theory)
    // If we're in pause state, we want UICONTROLS
    // Update is called once per frame
    void Update()
    {
        // A timeScale of exactly 0 means UI controls, whatever paused the game.
        state = Time.timeScale == 0 ? InputControlsState.UI : InputControlsState.InGame; //in case there's another point where game is paused

        // The map is switched only when its name differs from the wanted one, so this runs on the
        // frame the pause state changes, not every frame.
        if (Time.timeScale == 0 && PlayerInputItem.currentActionMap.name != UIMapName)
        {
            SwapToUIControls();
        }
        else if (Time.timeScale != 0 && PlayerInputItem.currentActionMap.name != InGameMapName)
        {
            SwapToInGameControls();
        }


        // Only the active mode's properties are refreshed, which is why the other mode's values go
        // stale.
        if (state == InputControlsState.UI)
        {
            UpdateUIInputs();
        }
        else if (state == InputControlsState.InGame)
        {
            UpdateInGameInputs();
        }
    }

    /// <summary>
    /// If called while timeScale is not 0, the next Update switches back to the InGame map.
    /// </summary>
    public void SwapToUIControls()
    {
        PlayerInputItem.SwitchCurrentActionMap(UIMapName);
        state = InputControlsState.UI;
    }

    /// <summary>
    /// Likewise, calling this while timeScale is 0 is undone by the next Update.
    /// </summary>
    public void SwapToInGameControls()
    {
        PlayerInputItem.SwitchCurrentActionMap(InGameMapName);
        state = InputControlsState.InGame;
    }

    /// <summary>
    /// Every name here must exist in whichever asset is assigned, and this must run after the asset
    /// changes, as the cached actions come from the previous one.
    /// </summary>
    private void SetupInputActions()
    {
        //Get the input actions and save the values
        movementAction = PlayerInputItem.actions["Movement"];
        attackAction = PlayerInputItem.actions["Attack"];
        blockAction = PlayerInputItem.actions["Block"];
        dodgeAction = PlayerInputItem.actions["Dodge"];
        inventoryAction = PlayerInputItem.actions["Inventory"];
        pauseAction = PlayerInputItem.actions["Pause"];
        interactAction = PlayerInputItem.actions["Interact"];

        // The UI actions come from the same asset as the in-game ones, so both assets need both
        // sets.
        UIMenuLeftAction = PlayerInputItem.actions["LeftMenu"];
        UIMenuRightAction = PlayerInputItem.actions["RightMenu"];
        UIInventoryAction = PlayerInputItem.actions["UIInventory"];
        UIPauseAction = PlayerInputItem.actions["UIPause"];
        UIInteractAction = PlayerInputItem.actions["UIInteract"];

        UIUpAction = PlayerInputItem.actions["UIUp"];
        UIDownAction = PlayerInputItem.actions["UIDown"];
        UILeftAction = PlayerInputItem.actions["UILeft"];
        UIRightAction = PlayerInputItem.actions["UIRight"];
    }

    private void UpdateInGameInputs()
    {
        // Read every InGame frame; the x and y components feed the two axis properties below.
        moveInput = movementAction.ReadValue<Vector2>(); //Vectors
        horizontalMovement = moveInput.x;
        verticalMovement = moveInput.y;

        // WasPressedThisFrame is true only on the frame of the press, while IsPressed stays true
        // for as long as the button is held.
        attackJustPressed = attackAction.WasPressedThisFrame(); //Button presses
        blockBeingHeld = blockAction.IsPressed();
        blockJustReleased = blockAction.WasReleasedThisFrame();
        dodgeJustPressed = dodgeAction.WasPressedThisFrame();
        inventoryButtonJustPressed = inventoryAction.WasPressedThisFrame();
        pauseButtonJustPressed = pauseAction.WasPressedThisFrame();
        interactButtonJustPressed = interactAction.WasPressedThisFrame();
    }

    /// <summary>
    /// Runs instead of UpdateInGameInputs while paused, so movement and attack values stop
    /// updating.
    /// </summary>
    private void UpdateUIInputs()
    {
        menuLeftUIButtonJustPressed = UIMenuLeftAction.WasPressedThisFrame();
        menuRightUIButtonJustPressed = UIMenuRightAction.WasPressedThisFrame();
        inventoryButtonJustPressed = UIInventoryAction.WasPressedThisFrame();
        pauseButtonJustPressed = UIPauseAction.WasPressedThisFrame();
        interactButtonJustPressed = UIInteractAction.WasPressedThisFrame();

        UICursorUpJustPressed = UIUpAction.WasPressedThisFrame();
        UICursorDownJustPressed = UIDownAction.WasPressedThisFrame();
        UICursorLeftJustPressed = UILeftAction.WasPressedThisFrame();
        UICursorRightJustPressed = UIRightAction.WasPressedThisFrame();
    }

    // Set controls
    public void SetOneHandedControls()
    {
        // Stores the choice so the next scene's Awake selects the same scheme.
        if (SceneTransitionData.Instance != null)
        {
            SceneTransitionData.Instance.UseTwoHandedControls = false;
        }

        // Lock Cursor
        if(!sceneNeedsMouseAsBackup){
            // Locked and hidden suits keyboard-only play; the else branch keeps the mouse usable.
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }
        else{
            Cursor.lockState = CursorLockMode.Confined;
            Cursor.visible = true;
        }
        // Change input map
        PlayerInputItem.actions = OneHandedControls;
        // The asset was just replaced, so the cached actions must be looked up again before the
        // next Update reads them.
        SetupInputActions();

        // The controls label is optional; without it only the bindings and the cursor change.
        if (controlsText != null)
        {
            // Only locale IDs 0 and 1 write text; any other ID leaves the label as it was.
            switch (Localization.currentLocaleID)
            {
                case 0:
                    controlsText.isRightToLeftText = false;
                    controlsText.text =
                        "<u><b>" + "One-Handed Controls" + "</b></u>" + "\n"
                        + "Move:  " + "WASD" + "\n"
                        + "Attack:  " + "Spacebar" + "\n"
                        + "Block:  " + "E" + "\n"
                        + "Dodge:  " + "Shift" + "\n"
                        + "Inventory:  " + "Tab" + "\n"
                        + "Pause:  " + "ESC" + "\n"
                        + "Interact:  " + "F";
                    break;
                case 1: // Hebrew controls
                    // Right-to-left rendering is set with the text so the label lays out the right
                    // way.
                    controlsText.isRightToLeftText = true;
                    controlsText.text =
                        "<u><b>"+"שליטה ביד אחת"+"</b></u>"+"\n"
                        +"תְנוּעָה:  "+"DSAW"+ "\n"
                        +"לִתְקוֹף:  "+"rabecapS" + "\n"
                        +"לַחסוֹם:  "+"E"+"\n"
                        +"להתחמק:  "+"tfihS"+"\n"
                        +"מְלַאי:  "+"baT"+ "\n"
                        +"הפסקה:  "+"CSE"+ "\n"
                        +"אינטראקציה:  "+"F";
                    break;
            }
        }
    }

    public void SetTwoHandedControls()
    {
        // Stores the two-handed choice for the next scene, as the one-handed method does for its
        // own.
        if (SceneTransitionData.Instance != null)
        {
            SceneTransitionData.Instance.UseTwoHandedControls = true;
        }

        //Dont change
        Cursor.lockState = CursorLockMode.Confined;
        Cursor.visible = true;
        PlayerInputItem.actions = TwoHandedControls;
        // Must follow the asset assignment above for the same reason as in SetOneHandedControls.
        SetupInputActions();

        if (controlsText != null)
        {
            switch (Localization.currentLocaleID)
            {
                case 0:
                    controlsText.isRightToLeftText = false;
                    // Each doubled backslash in the literal shows as one backslash between two
                    // alternative keys, as in "Tab\I".
                    controlsText.text =
                        "<u><b>" + "Two-Handed Controls" + "</b></u>" + "\n"
                        + "Move:  " + "WASD" + "\n"
                        + "Attack:  " + "Left Click" + "\n" // Changed
                        + "Block:  " + "Right Click" + "\n" // Changed
                        + "Dodge:  " + "Shift" + "\n"
                        + "Inventory:  " + "Tab\\I " + "\n" // Changed to get inventory to switch to both
                        + "Pause:  " + "ESC\\P" + "\n"
                        + "Interact:  " + "F";
                    break;
                case 1: // Hebrew controls
                    controlsText.isRightToLeftText = true;
                    controlsText.text =
                       "<u><b>"+"בקרות דו-ידיות"+"</b></u>"+"\n"
                        + "תְנוּעָה:  " + "DSAW" + "\n"
                        + "לִתְקוֹף:  "+"kcilC tfeL" + "\n" // Changed
                        + "לַחסוֹם:  "+"kcilC thgiR" + "\n" // Changed
                        + "להתחמק:  "+"tfihS"+"\n"
                        + "מְלַאי:  "+"baT\\I" + "\n" // Changed
                        + "הפסקה:  "+"CSE\\P" + "\n" // Changed
                        + "אינטראקציה:  "+"F";
                    break;
            }
        }
    }
}
