/*
 * Sets up a pickup object in the world from a numeric item ID, and hands the resulting item to the
 * inventory and codex when the player touches it. On Start, the ID and the static locale ID pick
 * one hard-coded Item from a table. setItem then stores that item, copies its ID back, applies its
 * sprite and renames the GameObject. Contact with a Player-tagged collider adds the item to the
 * inventory singleton, shows the collection text, records the item in the codex and destroys this
 * object. A separate coroutine can raise a pause flag for half a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pickup behaviour that needs a SpriteRenderer on this object or a child, since both Start and
/// setItem write to one.
/// </summary>
public class ItemContainer : MonoBehaviour
{
    /// <summary>
    /// Found in the scene at Start, so any value assigned in the Inspector is replaced;
    /// OnTriggerEnter records the picked-up item through it.
    /// </summary>
    public CodexManager codexManager;
    public Localization localization;

    /// <summary>
    /// Null until setItem runs; Start leaves it null when the locale or ItemID matches no case
    /// below.
    /// </summary>
    public Item item { get; protected set; }

    /// <summary>
    /// Overwritten in Start by the first SpriteRenderer found on this object or its children.
    /// </summary>
    public SpriteRenderer spriteRenderer;
    /// <summary>
    /// Indexed by table position, not by item ID: IDs 0–5 use indices 0–5, while IDs 100, 200 and
    /// 201 use indices 6, 7 and 8, so the list needs at least nine entries in that order.
    /// </summary>
    public List<Sprite> spriteAssetsByItemID;

    [SerializeField, TextArea] private string codexDescrip;
    /// <summary>
    /// Chooses which table entry Start builds; the default 0 gives the empty item. setItem
    /// overwrites it with the ID of whatever item it receives.
    /// </summary>
    public int ItemID = 0;
    /// <summary>
    /// Raised by PickupDelay for half a second.
    /// </summary>
    private bool pickupPaused = false;

    /// <summary>
    /// Runs once before the first frame. The references must be found before the switch, because
    /// setItem writes through spriteRenderer. Only locale IDs 0 and 1 are handled, and the two
    /// tables differ only in the text of item 5.
    /// </summary>
    void Start()
    {
        codexManager = FindObjectOfType<CodexManager>();
        spriteRenderer = GetComponentInChildren<SpriteRenderer>();

        if (Localization.currentLocaleID == 0)
        {
            switch (ItemID)
            {
                case 0:
                    // Empty entry: zero stack sizes and ID, no categories and a null sprite asset.
                    setItem(new Item(itemName: "Empty", null, description: "",
                        0, 0, 0, null, codexDescription: ""));
                    // Has to come after setItem, which sets the sprite to the entry's null asset;
                    // this line then shows list entry 0 instead.
                    spriteRenderer.sprite = spriteAssetsByItemID[0];
                    break;
                case 1:
                    // This call passes itemID positionally as 1, matching the ID. Every other case
                    // here passes itemID by name, equal to the item's ID.
                    setItem(new Item(itemName: "Wolfsbane", asset: spriteAssetsByItemID[1],
                        description: "Useful in poisons and alchemy, this plant can be found in moisture dense forests.",
                        maxStackSize: 10, stackSize: 1, 1, categories: new List<ItemCategories> { ItemCategories.Material, ItemCategories.All },
                        codexDescription: "Wolfsbane, or aconite, is a toxic plant used in poisons and sedatives. This plant can also be used to reduce fever and blood pressure as well as a diuretic."));
                    break;
                case 2:
                    // Each non-empty entry starts with stackSize 1 and lists ItemCategories.All
                    // alongside its specific categories.
                    setItem(new Item(itemName: "Sage", asset: spriteAssetsByItemID[2],
                        description: "Used in healing and strengthening the body, sage can be found along the coast.",
                        maxStackSize: 10, stackSize: 1, itemID: 2, categories: new List<ItemCategories> { ItemCategories.Consumable, ItemCategories.Material, ItemCategories.All },
                        codexDescription: "Sage can be used in various medical treatments such as pain relief, reducing inflammation, and fighting viral infections. Sage grows as a bush with gray-green fuzzy leaves. It often grows near the coastal regions."));
                    break;
                case 3:
                    setItem(new Item(itemName: "Mistletoe", asset: spriteAssetsByItemID[3],
                        description: "This parasitic plant is used in poisons and medicine. It can be found growing on trees.",
                        maxStackSize: 10, stackSize: 1, itemID: 3, categories: new List<ItemCategories> { ItemCategories.Material, ItemCategories.All },
                        codexDescription: "A useful parasitic plant that is entirely toxic. This plant can be used to create potent poison as well as for medicinal purposes. Mistletoe is identifiable by its oval leaves that grow in pairs and white flowers with four petals."));
                    break;
                case 4:
                    setItem(new Item(itemName: "Swamp Lily", asset: spriteAssetsByItemID[4],
                        description: "This plant is used in medicine and alchemy. It can be found along rivers and streams.",
                        maxStackSize: 10, stackSize: 1, itemID: 4, categories: new List<ItemCategories> { ItemCategories.Material, ItemCategories.All },
                        codexDescription: "This plant is traditionally used in food preparation but can be used to treat fever, minor poisoning, and inflammation. You can identify this plant by its long white petals and fragrant scent. It will likely be found along the banks of rivers and streams."));
                    break;
                case 5:
                    // Stack limit is 5 here, against 10 for the plant entries above.
                    setItem(new Item(itemName: "Ghoul Heart", asset: spriteAssetsByItemID[5],
                        description: "The heart of a ghoul has alchemical properties useful in strengthening the body.",
                        maxStackSize: 5, stackSize: 1, itemID: 5, categories: new List<ItemCategories> { ItemCategories.Material, ItemCategories.All },
                        codexDescription: "The heart of a Ghoul is the first thing that is corrupted by the act of cannibalism. As all Ghouls are believed to have once been human, this is the part of them that changes first before their appearance betrays their true nature."));
                    break;
                case 100:
                    // From here on the ID and the sprite index diverge: ID 100 uses
                    // spriteAssetsByItemID[6].
                    setItem(new Item(itemName: "Sword", asset: spriteAssetsByItemID[6],
                        description: "The Hunter's weapon of choice.",
                        maxStackSize: 1, stackSize: 1, itemID: 100, categories: new List<ItemCategories> { ItemCategories.Weapon, ItemCategories.All },
                    codexDescription: "The Hunter's weapon of choice."));
                    break;
                case 200:
                    // ID 200 uses sprite index 7 and stacks up to 3.
                    setItem(new Item(itemName: "Health Potion", asset: spriteAssetsByItemID[7],
                        description: "A healing salve to help bolster your strength.",
                        maxStackSize: 3, stackSize: 1, itemID: 200, categories: new List<ItemCategories> { ItemCategories.Potion, ItemCategories.Consumable, ItemCategories.All },
                        codexDescription: "A healing salve to help bolster your strength."));
                    break;
                case 201:
                    // ID 201 uses sprite index 8 and cannot stack beyond one.
                    setItem(new Item(itemName: "Monster Potion", asset: spriteAssetsByItemID[8],
                        description: "An odd mix of nature and monstrosity. It doesn't look very appetizing... ",
                        maxStackSize: 1, stackSize: 1, itemID: 201, categories: new List<ItemCategories> { ItemCategories.Potion, ItemCategories.Consumable, ItemCategories.All },
                        codexDescription: "An odd mix of nature and monstrosity. It doesn't look very appetizing..."));
                    break;
            }
            
        }
        else if (Localization.currentLocaleID == 1)
        {
            // Same IDs, stats and sprite indices as the locale 0 table; only case 5 carries a
            // different name and text.
            switch (ItemID)
            {
                case 0:
                    setItem(new Item(itemName: "Empty", null, description: "",
                        0, 0, 0, null, codexDescription: ""));
                    spriteRenderer.sprite = spriteAssetsByItemID[0];
                    break;
                case 1:
                    setItem(new Item(itemName: "Wolfsbane", asset: spriteAssetsByItemID[1],
                        description: "Useful in poisons and alchemy, this plant can be found in moisture dense forests.",
                        maxStackSize: 10, stackSize: 1, 1, categories: new List<ItemCategories> { ItemCategories.Material, ItemCategories.All },
                        codexDescription: "Wolfsbane, or aconite, is a toxic plant used in poisons and sedatives. This plant can also be used to reduce fever and blood pressure as well as a diuretic."));
                    break;
                case 2:
                    setItem(new Item(itemName: "Sage", asset: spriteAssetsByItemID[2],
                        description: "Used in healing and strengthening the body, sage can be found along the coast.",
                        maxStackSize: 10, stackSize: 1, itemID: 2, categories: new List<ItemCategories> { ItemCategories.Consumable, ItemCategories.Material, ItemCategories.All },
                        codexDescription: "Sage can be used in various medical treatments such as pain relief, reducing inflammation, and fighting viral infections. Sage grows as a bush with gray-green fuzzy leaves. It often grows near the coastal regions."));
                    break;
                case 3:
                    setItem(new Item(itemName: "Mistletoe", asset: spriteAssetsByItemID[3],
                        description: "This parasitic plant is used in poisons and medicine. It can be found growing on trees.",
                        maxStackSize: 10, stackSize: 1, itemID: 3, categories: new List<ItemCategories> { ItemCategories.Material, ItemCategories.All },
                        codexDescription: "A useful parasitic plant that is entirely toxic. This plant can be used to create potent poison as well as for medicinal purposes. Mistletoe is identifiable by its oval leaves that grow in pairs and white flowers with four petals."));
                    break;
                case 4:
                    setItem(new Item(itemName: "Swamp Lily", asset: spriteAssetsByItemID[4],
                        description: "This plant is used in medicine and alchemy. It can be found along rivers and streams.",
                        maxStackSize: 10, stackSize: 1, itemID: 4, categories: new List<ItemCategories> { ItemCategories.Material, ItemCategories.All },
                        codexDescription: "This plant is traditionally used in food preparation but can be used to treat fever, minor poisoning, and inflammation. You can identify this plant by its long white petals and fragrant scent. It will likely be found along the banks of rivers and streams."));
                    break;
                case 5:
                    // The one entry whose strings differ from locale 0; its stats, ID and sprite
                    // match case 5 above.
                    setItem(new Item(itemName: "לב השד", asset: spriteAssetsByItemID[5],
                        description: "ללב של גולן יש תכונות אלכימיות שימושיות בחיזוק הגוף.",
                        maxStackSize: 5, stackSize: 1, itemID: 5, categories: new List<ItemCategories> { ItemCategories.Material, ItemCategories.All },
                        codexDescription: "לב השד הוא הדבר הראשון שמושחת על ידי מעשה הקניבליזם. האמונה היא שכל השדים היו פעם בני אדם, זה החלק שלהם שמשתנה קודם כל לפני שהמראה שלהם מסגיר את הטבע האמיתי שלהם."));
                    break;
                case 100:
                    setItem(new Item(itemName: "Sword", asset: spriteAssetsByItemID[6],
                        description: "The Hunter's weapon of choice.",
                        maxStackSize: 1, stackSize: 1, itemID: 100, categories: new List<ItemCategories> { ItemCategories.Weapon, ItemCategories.All },
                    codexDescription: "The Hunter's weapon of choice."));
                    break;
                case 200:
                    setItem(new Item(itemName: "Health Potion", asset: spriteAssetsByItemID[7],
                        description: "A healing salve to help bolster your strength.",
                        maxStackSize: 3, stackSize: 1, itemID: 200, categories: new List<ItemCategories> { ItemCategories.Potion, ItemCategories.Consumable, ItemCategories.All },
                        codexDescription: "A healing salve to help bolster your strength."));
                    break;
                case 201:
                    setItem(new Item(itemName: "Monster Potion", asset: spriteAssetsByItemID[8],
                        description: "An odd mix of nature and monstrosity. It doesn't look very appetizing... ",
                        maxStackSize: 1, stackSize: 1, itemID: 201, categories: new List<ItemCategories> { ItemCategories.Potion, ItemCategories.Consumable, ItemCategories.All },
                        codexDescription: "An odd mix of nature and monstrosity. It doesn't look very appetizing..."));
                    break;
            }
        }
    }

    /// <summary>
    /// Can also be called from outside. If that happens before Start and the ID is in the table,
    /// Start later rebuilds a fresh item from the copied ItemID, with stackSize 1.
    /// </summary>
    public void setItem(Item itemGiven)
    {
        item = itemGiven;
        // A null itemGiven throws here, after the item property has already been replaced.
        Debug.Log("Setting dropped item ID: " + item.itemID);
        // Keeps the Inspector-visible ID in step with the item, so later reads of ItemID give the
        // real one.
        ItemID = item.itemID;
        spriteRenderer.sprite = item.asset;
        // Renames the GameObject after the item, e.g. "Sage" for ID 2.
        name = item.itemName;
    }

    /// <summary>
    /// Fires for any collider entering, but only one tagged Player collects the item.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Order matters here: the inventory, the collection text and the codex all read item
            // before Destroy removes this object at the end of the frame.
            InventoryManager.Instance.inventory.addItemToInventory(item);
            // The stackSize shown is the count that was picked up, not the item's maximum stack.
            InventoryManager.Instance.ShowCollectedItemText(item.itemName, item.stackSize);
            codexManager.AddItemCodex(item);
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Coroutine that keeps pickupPaused true for 0.5 seconds of scaled game time; it only runs
    /// when started with StartCoroutine.
    /// </summary>
    private IEnumerator PickupDelay() 
    {
        pickupPaused = true;
        yield return new WaitForSeconds(.5f);
        pickupPaused = false;
    }
}
