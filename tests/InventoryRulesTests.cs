/*
 * Checks the inventory grid's rules on plain Inventory objects, with no scene loaded. Each test
 * builds small bags and adds items made by Herb, then reads cells as items[column][cell]. An item
 * ID of 0 marks an empty cell. The assembly attribute above turns off parallel runs for every test
 * class in the assembly.
 */
using System.Collections.Generic;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The bag's rules that need no scene: stacking, the first empty cell, a full bag, and removing.
/// </summary>
public class InventoryRulesTests
{
    /// <summary>
    /// count becomes the stack size. maxStack defaults to 10, which is the limit the stacking
    /// traces below are checked against.
    /// </summary>
    private static Item Herb(string name, int id, int count = 1, int maxStack = 10) =>
        new Item(itemName: name, asset: null, description: "", maxStackSize: maxStack, stackSize: count, itemID: id,
            categories: new List<ItemCategories> { ItemCategories.Material, ItemCategories.All }, codexDescription: "");

    [Fact]
    public void AMatchingStackTakesTheItemUpToItsMaximumThenTheFirstEmptyCellDoes()
    {
        // The asserts show the fill order: items[0][0], then items[0][1], then items[1][0]. The
        // first column fills before the second.
        var bag = new Inventory(2, 2);

        Assert.True(bag.addItemToInventory(Herb("Sage", 2, count: 6)));
        // 6 + 3 = 9 stays under 10, so the second Sage merges into [0][0] and [0][1] stays empty.
        Assert.True(bag.addItemToInventory(Herb("Sage", 2, count: 3)));
        Assert.Equal(9, bag.items[0][0].stackSize);
        Assert.Equal(0, bag.items[0][1].itemID);

        // 9 + 3 would pass the maximum of 10, so the whole stack goes to the next empty cell.
        Assert.True(bag.addItemToInventory(Herb("Sage", 2, count: 3)));
        Assert.Equal(9, bag.items[0][0].stackSize);
        Assert.Equal(3, bag.items[0][1].stackSize);

        // A different item never merges, even with room left.
        Assert.True(bag.addItemToInventory(Herb("Mistletoe", 3)));
        // Both cells of column 0 are taken, so the first empty cell is the top of column 1.
        Assert.Equal(3, bag.items[1][0].itemID);
    }

    [Fact]
    public void AnEmptiedCellIsTheFirstOneFilledAgain()
    {
        var bag = new Inventory(2, 2);
        bag.addItemToInventory(Herb("Sage", 2));
        bag.addItemToInventory(Herb("Mistletoe", 3));

        // The removed item is returned, and its cell is left with ID 0.
        Item taken = bag.removeItemFromInventory(0, 0);

        Assert.Equal("Sage", taken.itemName);
        Assert.Equal(0, bag.items[0][0].itemID);
        // Wolfsbane goes into the emptied [0][0] and not [1][0], because the scan reaches the
        // freed cell first.
        Assert.True(bag.addItemToInventory(Herb("Wolfsbane", 1)));
        Assert.Equal(1, bag.items[0][0].itemID);
    }

    [Fact]
    public void AFullBagRefusesANewItemButStillStacksUntilACellIsEmptied()
    {
        var bag = new Inventory(1, 1);
        bag.addItemToInventory(Herb("Sage", 2));

        // The only cell holds another item, so the add returns false, sets isFull and leaves the
        // cell untouched.
        Assert.False(bag.addItemToInventory(Herb("Mistletoe", 3)));
        Assert.True(bag.isFull);
        Assert.Equal(2, bag.items[0][0].itemID);
        // A matching item still stacks while isFull is set: 1 + 1 = 2.
        Assert.True(bag.addItemToInventory(Herb("Sage", 2)));
        Assert.Equal(2, bag.items[0][0].stackSize);
        // Once a cell is emptied, the bag takes a new item again.
        bag.removeItemFromInventory(0, 0);
        Assert.True(bag.addItemToInventory(Herb("Mistletoe", 3)));
    }

    [Fact]
    public void RemovingByIdTakesTheAmountFromTheMatchingStacksInTurnAndEmptiesTheCellsItUsesUp()
    {
        var bag = new Inventory(2, 2);
        bag.addItemToInventory(Herb("Sage", 2, count: 9));
        bag.addItemToInventory(Herb("Sage", 2, count: 4));
        bag.addItemToInventory(Herb("Mistletoe", 3, count: 5));

        // 11 Sage are taken from stacks of 9 and 4. The first stack gives all 9 and its cell
        // empties. The other 2 come from [0][1], leaving 4 - 2 = 2. The Mistletoe is untouched.
        bag.removeItemsFromInventoryByID(2, 11);

        Assert.Equal(0, bag.items[0][0].itemID);
        Assert.Equal(2, bag.items[0][1].stackSize);
        Assert.Equal(5, bag.items[1][0].stackSize);
        // Asking for 6 from a stack of 5 returns false and leaves the count unchanged.
        Assert.False(bag.items[1][0].decreaseStackSize(6));
        Assert.Equal(5, bag.items[1][0].stackSize);

        // Clears every Sage cell whatever its count. The Mistletoe in [1][0] stays.
        bag.removeAllOfItem(2);

        Assert.Equal(0, bag.items[0][1].itemID);
        Assert.Equal(3, bag.items[1][0].itemID);
    }
}
