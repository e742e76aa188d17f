using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using Unity.Mathematics;

/// <summary>
/// One cell of either the player's inventory grid or the crafting table; partOfPlayerInventory
/// tells which.
/// </summary>
public class InventoryItemSlot : MonoBehaviour, IPointerClickHandler
{
    //Reference to the image variable on the slot prefab
    public Image image;
    public TextMeshProUGUI itemQuantity;
    public GameObject selectedSlot;
    public bool selectedItem;

    //The default icon for an empty slot
    [SerializeField] public Sprite defaultSlotIcon;

    /// <summary>
    /// For inventory slots this is (column, row). For crafting slots only x is used, as the
    /// crafting slot index.
    /// </summary>
    public int2 coordinates;
    public bool partOfPlayerInventory = true;


    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left) //if left mouse button is pressed
            SelectThisBox();  //Select and show the slot information on the info panel
    }

    //Highlight the slot, then on the info panel show its information
    public void SelectThisBox()
    {
        // Every inventory highlight is cleared first, so at most one inventory slot stays
        // highlighted after this call.
        InventoryManager.Instance.DeselectAllSlots();
        
        if(partOfPlayerInventory){
            // Selecting a grid slot while the cursor is in crafting leaves crafting: its
            // highlights are cleared and its selection is reset to -1.
            if(InventoryManager.Instance.cursorIsInCraftingMenu){
                CraftingTable.Instance.ClearCraftingSlotSelections();
                CraftingTable.Instance.currentlySelectedSlot = -1;
                InventoryManager.Instance.cursorIsInCraftingMenu = false;
            }
                InventoryManager.Instance.DisplaySlotInfo(coordinates.x, coordinates.y);
                InventoryManager.Instance.currSelectedBoxCoords = coordinates;
        }
        else{
            CraftingTable.Instance.ClearCraftingSlotSelections();
            InventoryManager.Instance.cursorIsInCraftingMenu = true;
            // In crafting, grid cursor movement is turned off until
            // MoveCursorToCraftingTable(false) turns it back on.
            InventoryManager.Instance.allowedToMoveCursor = false;
            CraftingTable.Instance.currentlySelectedSlot = coordinates.x;
        }
        
        selectedSlot.SetActive(true);
        selectedItem = true;
    }

    public void ShowItemQuantityNumber()
    {
        itemQuantity.enabled = true;
    }

    public void HideItemQuantityNumber()
    {
        itemQuantity.enabled = false;
    }
}
