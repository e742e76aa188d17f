/*
 * Describes one inventory entry whose stack count increaseStackSize keeps within maxStackSize and
 * decreaseStackSize keeps at or above 0; the all-default constructor builds the empty item with
 * itemID 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class Item
{
    public string itemName { get; protected set; }
    public int maxStackSize { get; protected set; }
    public int stackSize { get; protected set; }
    public int itemID { get; protected set; }
    public Sprite asset { get; protected set; }
    public string description; // Update as we develop
    public List<ItemCategories> itemTypes { get; protected set; }
    public string codexDescription;

    /// <summary>
    /// With the defaults, maxStackSize is 0, so any positive increase on the empty item fails.
    /// </summary>
    public Item(string itemName = "Empty", Sprite asset = null, string description = "", int maxStackSize = 0, int stackSize = 0, int itemID = 0, List<ItemCategories> categories = null, string codexDescription = "")
    {
        this.itemName = itemName;
        this.asset = asset;
        this.description = description;
        this.maxStackSize = maxStackSize;
        this.stackSize = stackSize;
        this.itemID = itemID;
        this.itemTypes = categories;
        this.codexDescription = codexDescription;
    }

    public Item Copy()
    {
        // The categories list and sprite are shared by reference, so editing one item's itemTypes
        // also changes the copy's.
        Item copiedItem = new Item(itemName, asset, description, maxStackSize, stackSize, itemID, itemTypes, codexDescription);
        return copiedItem;
    }

    // Returns true if the increase was successful. Returns false otherwise
    public bool increaseStackSize(int ammount = 1)
    {
        // A stack of 9 with a maximum of 10 refuses an amount of 2 and stays at 9.
        if ((stackSize + ammount) > maxStackSize)
        {
            return false;
        }
        stackSize += ammount;
        return true;
    }

    // Returns true if the decrease was successful. Returns false otherwise
    public bool decreaseStackSize(int ammount = 1)
    {
        // A stack may reach exactly 0; emptying the slot is left to the caller.
        if (stackSize - ammount < 0)
        {
            Debug.LogError("Tried to remove more items from slot than that exist.");
            return false;
        }
        stackSize -= ammount;
        return true;
    }
}
