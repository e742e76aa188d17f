/*
 * Keeps the player's items in a grid addressed as items[column][row], where an empty cell holds a
 * default Item whose itemID is 0. Adding by search first tops up a stack with the same name and
 * ID, then takes the first empty cell, scanning each column before the next. isFull records a
 * failed empty-cell search, and each method that empties a cell clears it. Only the positional add
 * asks InventoryManager to redraw a slot; other changes leave the caller to refresh the UI.
 */
using System.Collections.Generic;
using Unity.Mathematics;
using UnityEngine;

public class Inventory
{
    /// <summary>
    /// The outer list is indexed by column and the inner by row, so in items[x][y] x stays below
    /// columns and y below rows.
    /// </summary>
    public List<List<Item>> items { get; protected set; }
    public int rows { get; protected set; } = 4;
    public int columns { get; protected set; } = 6;
    public bool isFull { get; protected set; }

    // This constructor is used by loadgame

    public Inventory(int row, int column)
    {
        rows = row;
        columns = column;

        items = new List<List<Item>>();
        for (int col = 0; col < column; col++)
        {
            items.Add(new List<Item>());
            for (int ro = 0; ro < row; ro++)
            {
                // Each cell starts as a default Item, itemID 0 and name "Empty", which the add and
                // remove methods treat as a free cell.
                items[col].Add(new Item());
            }
        }
    }

    public void clear()
    {
        for (int col = 0; col < columns; col++)
        {
            for (int row = 0; row < rows; row++)
            {
                items[col][row] = new Item();
            }
        }
        isFull = false;
    }

    public bool addItemToInventory(Item itemToAdd, int col, int row, bool overrideCurrentItem = false)
    {
        // Overriding replaces the current item without returning it, so that item is dropped.
        if (items[col][row].itemID == 0 || overrideCurrentItem)
        {
            items[col][row] = itemToAdd;
            // Needs InventoryManager.Instance and its slot grid, since the redraw indexes the same
            // column and row.
            InventoryManager.Instance.UpdateUISlot(col, row);
            return true;
        }
        return false;
    }

    public bool addItemToInventory(Item itemToAdd)
    {
        // An itemID of 0 is the empty item, so nothing is stored and the call reports success.
        if (itemToAdd.itemID == 0)
        {
            return true;
        }

        // check to find an existing entry
        for (int x = 0; x < columns; x++)
        {
            for (int y = 0; y < rows; y++)
            {
                if (items[x][y].itemName == itemToAdd.itemName && items[x][y].itemID == itemToAdd.itemID)
                {
                    // increaseStackSize is all-or-nothing: with 8 of a maximum 10 here, adding 3
                    // fails and the search moves on to the next matching stack or to an empty
                    // cell.
                    if (items[x][y].increaseStackSize(itemToAdd.stackSize))
                    {
                        Debug.Log($"Item added to existing stack in slot ({x},{y})");
                        return true;
                    }
                }
            }
        }
        // isFull is set by a failed search and cleared when a cell is emptied, so while it is set,
        // only existing stacks can take new items.
        if (isFull)
        { 
            return false;
        }

        Debug.Log("Finding An EmptySlot");


        for (int x = 0; x < columns; x++)
        {
            for (int y = 0; y < rows; y++)
            {
                // The incoming object itself is stored, with its whole stack.
                if (items[x][y].itemID == 0)
                {
                    items[x][y] = itemToAdd;
                    return true;
                }
            }
        }

        // Reached only when no cell is empty; later searches skip this scan until a removal clears
        // the flag.
        isFull = true;
        return false;
    }

    public void removeItemsFromInventoryByID(int removeID, int ammountToRemove = 1)
    {
        for (int x = 0; x < columns; x++)
        {
            for (int y = 0; y < rows; y++)
            {
                if (items[x][y].itemID == removeID && ammountToRemove > 0)
                {
                    // Matching slots give up the amount between them, in order; a slot that drops
                    // to 0 is emptied.
                    int taken = Mathf.Min(ammountToRemove, items[x][y].stackSize);
                    // taken never exceeds stackSize, so the decrease cannot fail; for stacks of 3
                    // and 5 and an amount of 4, the first gives 3 and is emptied and the second
                    // gives 1, leaving 4.
                    items[x][y].decreaseStackSize(taken);
                    ammountToRemove -= taken;
                    if (items[x][y].stackSize == 0)
                    {
                        items[x][y] = new Item();
                        isFull = false;
                    }
                }
            }
        }
    }

    public void removeAllOfItem(int removeID)
    {
        for (int x = 0; x < columns; x++)
        {
            for (int y = 0; y < rows; y++)
            {
                if (items[x][y].itemID == removeID)
                {
                    items[x][y] = new Item();
                    isFull = false;
                }
            }
        }
    }

    public void removeAllOfItem(Item removalItem)
    {
        for (int x = 0; x < columns; x++)
        {
            for (int y = 0; y < rows; y++)
            {
                // Matches on itemID alone; the name of removalItem is not compared.
                if (items[x][y].itemID == removalItem.itemID)
                {
                    items[x][y] = new Item();
                    isFull = false;
                }
            }
        }
    }

    public Item removeItemFromInventory(int col, int row)
    {
        Item itemRemoved = items[col][row];
        items[col][row] = new Item();
        isFull = false;
        return itemRemoved;
    }

}
