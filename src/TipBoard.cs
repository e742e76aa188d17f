using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;

public class TipBoard : MonoBehaviour
{
    // Reference to the TipBoard UI
    public ScrollRect[] scrollRects; // Array to hold both ScrollRects

    public GameObject CurrentTips;  // First panel
    public GameObject FutureTips;   // Second panel

    public TextMeshProUGUI textBubble;  // The text that appears when the player is nearby
    public TextMeshProUGUI dataField;   // Shared TMP for first panel
    public TextMeshProUGUI futureDataField;  // Separate TMP for second panel

    public Button craftingTipButton;  
    public Button dayAndNightCycleTipButton;
    public Button CurrentTipsButton; 
    public Button FuturePlansButton; 

    private bool inFutureTips = false;  // Track if second panel is active
    private bool inCurrentTips = false;
    private bool anyMenuOpen = false;

    // Distance to trigger interaction
    public float interactionDistance = 1f;

    // Start is called once when the game starts
    void Start()
    {
        textBubble.gameObject.SetActive(false);
        inCurrentTips = false;
        inFutureTips = false;

        EventSystem.current.SetSelectedGameObject(craftingTipButton.gameObject);
        FuturePlansButton.onClick.AddListener(FuturePlansOnClick);
        CurrentTipsButton.onClick.AddListener(CurrentTipsOnClick);
    }

    private void Update()
    {
        // Check if the player is within range and present the text over the object (if menu is closed)
        if (IsPlayerInRange() && !anyMenuOpen)
        {
            textBubble.gameObject.SetActive(true);
            EventSystem.current.SetSelectedGameObject(craftingTipButton.gameObject);

            // Convert the object's world position to screen position
            Vector3 textPosition = Camera.main.WorldToScreenPoint(transform.position + new Vector3(0, 1f, 0)); // Offset for text above the object
            // WorldToScreenPoint gives pixel coordinates, which suit a screen-space overlay
            // canvas; the point sits 1 unit above the board.
            textBubble.rectTransform.position = textPosition;  // Position the TMP directly
        }
        else
        {
            textBubble.gameObject.SetActive(false);
        }
    }

    // Check if the player is within the interaction distance
    public bool IsPlayerInRange()
    {
        Vector3 playerPosition = PlayerCharacter.Singleton.transform.position;
        float distance = Vector3.Distance(transform.position, playerPosition);
        // Range is inclusive: with interactionDistance 1, a player exactly 1 unit away counts as
        // in range.
        return distance <= interactionDistance;
    }

    public void ToggleMenu()
    {
        // Only one of the two panel flags is true at a time; the tab handlers set them as a pair,
        // so this branch order closes whichever panel is showing before any open path is reached.
        if (inFutureTips) //dayandNightCycleTip is open
        {
            Time.timeScale = 1f;
            FutureTips.SetActive(false);
            inFutureTips = false;
            ResetScrollViews();
        }
        else if (inCurrentTips) //craftingTipMenu is open
        {
            Time.timeScale = 1f;
            CurrentTips.SetActive(false);
            inCurrentTips = false;
            ResetScrollViews();
        }
        else //showcase menu is opened on this toggling
        {
            // Pausing with timeScale 0 stops time-scaled updates, so the closing branches must
            // restore 1 or the game stays frozen.
            Time.timeScale = 0f;
            CurrentTips.SetActive(true);
            inCurrentTips = true;
        }
    }

    public void FuturePlansOnClick()
    {
        // Only the flags change here; panel visibility is left to whatever else the button is
        // wired to, and ToggleMenu relies on these flags to know which panel to hide.
        inFutureTips = true;
        inCurrentTips = false;
        futureDataField.text = ""; // reset so no lingering old text remains after switching tabs without reading tip
        ResetScrollViews();
        EventSystem.current.SetSelectedGameObject(dayAndNightCycleTipButton.gameObject);
    }

    public void CurrentTipsOnClick()
    {
        inFutureTips = false;
        inCurrentTips = true;
        dataField.text = "";  // Reset so no lingering old text remains after switching tabs without reading tip
        ResetScrollViews();
        EventSystem.current.SetSelectedGameObject(craftingTipButton.gameObject);
    }

    public void SetAnyMenuOpen(bool menuOpen)
    {
        anyMenuOpen = menuOpen;
    }

    //when clicking on the next tab, or tab out and therefore exiting it, we need to reset the current position to be top
    public void ResetScrollViews()
    {
        foreach (ScrollRect scrollRect in scrollRects)
        {
            if (scrollRect != null)
            {
                // ScrollRect normalizedPosition y of 1 is the top edge, x of 0 the left edge, so
                // each panel reopens scrolled to its start.
                scrollRect.normalizedPosition = new Vector2(0, 1); // 1 is top
            }
        }
    }

    // Update the interaction UI with the object-specific details
    public void ShowTip(string tipText, bool isRTL = false)
    {
        // One tip is written to both panels, so direction and alignment are set on both fields to
        // keep them matching.
        dataField.isRightToLeftText = isRTL;

        if (isRTL)
        {
            // RTL: Align text to the right
            dataField.alignment = TextAlignmentOptions.Right;
            futureDataField.alignment = TextAlignmentOptions.Right;
        }
        else
        {
            // LTR: Align text to the left
            dataField.alignment = TextAlignmentOptions.Left;
            futureDataField.alignment = TextAlignmentOptions.Left;
        }

        // Format the tip text
        tipText = tipText
            .Replace("How it works:", "<b>How it works:</b>")
            .Replace("The idea:", "<b>The idea:</b>")
            .Replace("Hint:", "<b>Hint:</b>");

        // Set the same text into the shared dataField
        dataField.text = tipText;

        // Set RTL flag for futureDataField and update
        futureDataField.isRightToLeftText = isRTL;
        futureDataField.text = tipText;
    }
}
