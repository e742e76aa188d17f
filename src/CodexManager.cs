/*
 * Runs the in-game codex, a paused menu that shows one discovered item at a time. AddItemCodex
 * files each new item into per-category lists and raises the exclamation mark. The tab buttons and
 * ToggleMenu call ShowItemInfo with a list and the index of its newest entry. ShowItemInfo fills
 * the text and image for the current locale, sets the page buttons through PageButtonDisplay, and
 * records the list and index. The page buttons then step through that recorded list.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement; 
using System.Collections.Generic;
using TMPro;

public class CodexManager : MonoBehaviour
{
    public Localization localization;
    public GameObject CodexMenu;
    public TextMeshProUGUI nameText;
    public TextMeshProUGUI dataText;
    public Image image;
    public Image exclamationMark;
    public Sprite blankImage;
    private bool menuActive = false;
    private string lastClickedButtonName;
    public ScrollRect scrollRects;

    /// <summary>
    /// Codex entry built from an Item. The same instance is shared by every category list it was
    /// added to.
    /// </summary>
    [ System.Serializable ] public  class ItemInfo {
        public Sprite sprite;
        public string name;
        public string data;
        public List<ItemCategories> categories;
    }

    /// <summary>
    /// Entries are appended in discovery order, so index Count-1 is the most recently found entry
    /// in each list.
    /// </summary>
    private List<ItemInfo> consumableList = new List<ItemInfo>();
    private List<ItemInfo> potionList = new List<ItemInfo>();
    private List<ItemInfo> materialList = new List<ItemInfo>();
    private List<ItemInfo> monsterPartList = new List<ItemInfo>();
    private List<ItemInfo> weaponList = new List<ItemInfo>();
    private List<ItemInfo> monsterList = new List<ItemInfo>();
    private List<ItemInfo> allList = new List<ItemInfo>();

    /// <summary>
    /// Keyed by item name, so a second item with an already-seen name is ignored even if its other
    /// fields differ. Only true is ever stored.
    /// </summary>
    private Dictionary<string, bool> itemAddedStatus = new Dictionary<string, bool>();



    [Header("Codex Tabs")]
    public Button monsterButton;
    public Button materialButton;
    public Button potionButton;
    public Button weaponButton;
    public Button consumableButton;
    public Button allButton;

    [Header("Nav Buttons")]
    public Button nextPageButton;
    public Button prevPageButton;

    /// <summary>
    /// Set at the end of every ShowItemInfo call. The page buttons read it to know which list and
    /// position to step from.
    /// </summary>
    private List<ItemInfo> currentList;
    private int currentIndex;

    void Start()
    {
        monsterButton.onClick.AddListener(OnMonsterButtonPressed);
        materialButton.onClick.AddListener(OnMaterialButtonPressed);
        potionButton.onClick.AddListener(OnPotionButtonPressed);
        weaponButton.onClick.AddListener(OnWeaponButtonPressed);
        consumableButton.onClick.AddListener(OnConsumableButtonPressed);
        allButton.onClick.AddListener(OnAllButtonPressed);

        nextPageButton.onClick.AddListener(OnNextPageButtonPressed);
        prevPageButton.onClick.AddListener(OnPrevPageButtonPressed);

        // The mark starts hidden, appears when AddItemCodex records a new entry, and hides again
        // when the menu opens.
        exclamationMark.gameObject.SetActive(false);
    }


    public void ToggleMenu()
    {
        // Toggle the menu
        menuActive = !menuActive;
        CodexMenu.SetActive(menuActive);

        // Pause or resume the game
        Time.timeScale = menuActive ? 0f : 1f;

        if (menuActive)
        {   
            ResetScrollViews();
            exclamationMark.gameObject.SetActive(false);
            // Opens on the newest entry of allList. An empty list gives index -1, which takes the
            // empty branch in ShowItemInfo.
            ShowItemInfo(allList, allList.Count-1);
            allButton.Select();
        }
    }

    public void ShowItemInfo(List<ItemInfo> itemList, int itemIndex)
    {
        // Branches on locale first for empty lists, then on locale for a filled list. A locale ID
        // other than 0 or 1 leaves the display unchanged but still resets scrolling and records
        // the list and index.
        if (itemList.Count == 0 && Localization.currentLocaleID ==  0)
        {
            image.sprite = blankImage;
            nameText.isRightToLeftText = false;
            dataText.isRightToLeftText = false;
            dataText.alignment = TMPro.TextAlignmentOptions.Left;
            nameText.text = "";
            dataText.text = "No Entries. Keep Exploring!";
        } 
        else if (itemList.Count == 0 && Localization.currentLocaleID ==  1)
        {
            image.sprite = blankImage;
            nameText.text = "";
            dataText.text = "אין כניסות. המשך לחקור";
        } 
        else if (Localization.currentLocaleID == 0)
        {
            image.sprite = itemList[itemIndex].sprite;
            nameText.isRightToLeftText = false;
            dataText.isRightToLeftText = false;
            dataText.alignment = TMPro.TextAlignmentOptions.Left;
            nameText.text = itemList[itemIndex].name;
            dataText.text = itemList[itemIndex].data;
        } 
        else if (Localization.currentLocaleID == 1)
        {
            image.sprite = itemList[itemIndex].sprite;
            // These right-to-left and alignment settings stay on the text components until locale 0
            // turns them off above.
            nameText.isRightToLeftText = true;
            nameText.text = itemList[itemIndex].name;
            dataText.isRightToLeftText = true;
            dataText.alignment = TMPro.TextAlignmentOptions.Right;
            dataText.text = itemList[itemIndex].data;
        }
        ResetScrollViews();
        PageButtonDisplay(itemList, itemIndex);

        currentList = itemList;
        currentIndex = itemIndex;
    }

    /// <summary>
    /// Adds an entry only the first time its name is seen. The entry goes into each list matching
    /// its categories, so it reaches allList only if its categories include All.
    /// </summary>
    public void AddItemCodex(Item item){

        if(!itemAddedStatus.ContainsKey(item.itemName)){
            ItemInfo newItem = new ItemInfo{name = item.itemName, data = item.codexDescription, sprite = item.asset, categories = item.itemTypes};
            
            foreach (var cat in item.itemTypes){
                if (cat == ItemCategories.Consumable) {
                    consumableList.Add(newItem);
                } else if (cat == ItemCategories.Potion) {
                    potionList.Add(newItem);
                } else if (cat == ItemCategories.Material) {
                    materialList.Add(newItem);
                } else if (cat == ItemCategories.MonsterPart) {
                    monsterPartList.Add(newItem);
                } else if (cat == ItemCategories.Weapon) {
                    weaponList.Add(newItem);
                } else if (cat == ItemCategories.Monster) {
                    monsterList.Add(newItem);
                } else if (cat == ItemCategories.All) {
                    allList.Add(newItem);
                }
            }
            itemAddedStatus[item.itemName] = true;
            exclamationMark.gameObject.SetActive(true);

        }

    }

    /// <summary>
    /// Despite their names, nextPage shows a lower index and prevPage shows a higher one. At the
    /// newest entry (Count-1) only nextPage is shown, and at index 0 only prevPage is shown. For an
    /// empty list the index is -1, so both buttons are hidden and allButton is selected.
    /// </summary>
    public void PageButtonDisplay(List<ItemInfo> itemList, int itemIndex)
    {

        bool isFirstPage = itemIndex <= 0;
        bool isLastPage = itemIndex == itemList.Count-1;
        nextPageButton.gameObject.SetActive(!isFirstPage);
        prevPageButton.gameObject.SetActive(!isLastPage);

        if (nextPageButton.gameObject.activeSelf && prevPageButton.gameObject.activeSelf){
            // When both buttons are visible, focus stays on PrevPage if it was the selected
            // object, and otherwise moves to NextPage.
            lastClickedButtonName = EventSystem.current.currentSelectedGameObject.name;
            if (lastClickedButtonName == "PrevPage"){
                prevPageButton.Select(); 
            } else{
                nextPageButton.Select();
            }
        }else if (prevPageButton.gameObject.activeSelf && !nextPageButton.gameObject.activeSelf){
            prevPageButton.Select();
        }else if (!prevPageButton.gameObject.activeSelf && nextPageButton.gameObject.activeSelf){
            nextPageButton.Select();
        }else if (!prevPageButton.gameObject.activeSelf && !nextPageButton.gameObject.activeSelf){
            // With a single entry, no button is selected and focus stays where it was.
            if( itemList.Count == 1) {
                return;
            }else {
                allButton.Select();
            }
        }
        return;
 
    }

    private void OnNextPageButtonPressed()
    {
        // This will be the primary index used in checking a specific list
        ShowItemInfo(currentList, currentIndex-1);

    }

    private void OnPrevPageButtonPressed()
    {
        // This will be the primary index used in checking a specific list
        ShowItemInfo(currentList, currentIndex+1);

    }

    private void OnMonsterButtonPressed()
    {
        ShowItemInfo(monsterList, monsterList.Count-1);

    }

    private void OnMaterialButtonPressed()
    {
        ShowItemInfo(materialList, materialList.Count-1);

    }

    private void OnPotionButtonPressed()
    {
         ShowItemInfo(potionList, potionList.Count-1);
    }

    private void OnWeaponButtonPressed()
    {
         ShowItemInfo(weaponList, weaponList.Count-1);

    }

    private void OnConsumableButtonPressed()
    {
         ShowItemInfo(consumableList, consumableList.Count-1);

    }

    private void OnAllButtonPressed()
    {
        ShowItemInfo(allList, allList.Count-1);

    }

    private void ResetScrollViews()
    {
        // Sets horizontal 0 and vertical 1, which scrolls to the top-left so each entry starts at
        // its beginning.
        scrollRects.normalizedPosition = new Vector2(0, 1);
    }


}
