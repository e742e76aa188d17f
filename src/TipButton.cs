using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Each tip button carries its own copy of this script. Selecting it through the EventSystem
/// (mouse, keyboard or controller navigation) fills the shared tip board with the topic chosen by
/// this GameObject's name.
/// </summary>
public class TipButton : MonoBehaviour, ISelectHandler
{
    /// <summary>
    /// Every handler below writes through this reference. It must be assigned in the Inspector, or
    /// the first ShowTip call fails with a null reference.
    /// </summary>
    public TipBoard tipBoard;   //Scriptable Object tipboard where we are going to place our tips from
    /// <summary>
    /// The same ScrollRect is reset on every selection. All buttons feeding one board should point
    /// at the board's scroll view, or an old scroll position carries over into the new tip.
    /// </summary>
    public ScrollRect scrollRectToReset;    //The scroll view will have its "progress" reset
    /// <summary>
    /// The handlers read the language through the static Localization.currentLocaleID, not through
    /// this field. The field only exposes the component in the Inspector.
    /// </summary>
    public Localization localization;   //the ability to change the language of the tip 

    /// <summary>
    /// Start runs once per TipButton instance. With several buttons in the scene, each one calls
    /// the crafting tip, so the board always opens on crafting no matter which button finished
    /// Start last.
    /// </summary>
    public void Start ()
    {
        // This runs before any selection, so the board is never blank on arrival. It does not
        // reset the scroll view, which is assumed to start at the top.
        OnCraftingTipButtonSelected();  //have a tip to show up when the player arrives at the level select
    }

    //in the tip board the content may be too long for the scroll view, so we will need to reset the view for every content window
    public void ResetDataView (ScrollRect scrollView)
    {
        // In normalizedPosition, x = 0 is the left edge and y = 1 is the top. (0, 1) shows the
        // start of the text, so a long tip never opens mid-way through an earlier one.
        scrollView.normalizedPosition = new Vector2 (0, 1f);
    }


    //When selected, change the content within the tip board according to the button pressed
    public void OnSelect (BaseEventData eventData)
    {
        // The reset happens before the new text is sent, so the view starts at the top of the new
        // content.
        ResetDataView (scrollRectToReset);  //reset board view whenever new selection is picked
        
        //Check for what button
        Debug.Log ("Button Selected: " + this.gameObject.name);

        // Dispatch is by exact GameObject name, including case and the "/" in
        // "Day/NightCycleTipButton". Renaming a button in the hierarchy silently stops its tip
        // from showing, because no branch matches and nothing is logged beyond the name above.
        // Each new topic needs both a branch here and a handler below.
        if (this.gameObject.name == "CraftingTipButton")
        {
            // Crafting is also the tip shown by Start, so reselecting this button returns the
            // board to its opening state.
            OnCraftingTipButtonSelected();  
        }
        else if (this.gameObject.name == "DamageTypesTipButton")
        {
            // The damage tip is referred to by name from the crafting and afflictions text, so
            // these topics are meant to be read together.
            OnDamageTipButtonSelected();
        }
        else if (this.gameObject.name == "AfflictionsTipButton")
        {
            // The afflictions tip mentions crafting. The wording in both languages should stay in
            // step with the crafting tip.
            OnAfflictionTipButtonSelected();
        }
        else if (this.gameObject.name == "CombatSystemTipButton")
        {
            // Combat tip. Only the English version uses rich-text colour tags. The Hebrew text is
            // plain.
            OnCombatTipButtonSelected();
        }
        else if (this.gameObject.name == "RandomEnemyGenerationTipButton")
        {
            // Random enemy tip. Its Hebrew text has no line break between the two sections, unlike
            // the English one.
            OnRandomEnemyTipButtonSelected();
        }
        else if (this.gameObject.name == "CodexTipButton")
        {
            // Codex overview. This is a different topic from "CodexEntriesTipButton" further down;
            // both names must stay distinct.
            OnCodexTipButtonSelected();
        }
        else if (this.gameObject.name == "Day/NightCycleTipButton")
        {
            // This handler resets the scroll view itself as well. Reached from OnSelect, the reset
            // happens twice, which is harmless because the position is the same.
            OnDayNightCycleButtonSelected();
        }
        else if (this.gameObject.name == "MoonCyclesTipButton")
        {
            // Moon cycle tip. The text points readers to the potions topic by name, so renaming
            // that topic means editing both languages here.
            OnMoonCycleButtonSelected();
        }
        else if (this.gameObject.name == "PotionsTipButton")
        {
            // Potions tip. Its handler also resets the scroll view.
            OnPotionsButtonSelected();
        }
        else if (this.gameObject.name == "MorePlayerAttacksTipButton")
        {
            // This is the longest English tip. It depends on the scroll reset to be read from the
            // top.
            OnMorePlayerAttacksButtonSelected();
        }
        else if (this.gameObject.name == "NewMonstersTipButton")
        {
            // New monsters tip. It uses the monster colour for creature names, matching the other
            // tips.
            OnNewMonstersButtonSelected();
        }
        else if (this.gameObject.name == "WeaponTypesTipButton")
        {
            // Weapon types tip.
            OnWeaponTypesButtonSelected();
        }
        else if (this.gameObject.name == "CharactersandVillageTipButton")
        {
            // The button name uses a lowercase "and". It must match the hierarchy exactly.
            OnCharactersandVillageButtonSelected();
        }
        else if (this.gameObject.name == "ShackTipButton")
        {
            // Shack tip. The text refers to the "Codex Entries" section, which is served by the
            // branch below.
            OnShackButtonSelected();
        }
        else if (this.gameObject.name == "CodexEntriesTipButton")
        {
            // This is the last branch. Any other name falls through and the board keeps its
            // previous text, even though the view was already scrolled to the top.
            OnCodexEntriesButtonSelected();
        }

    }

    #region (Code for flipping string if/when we add arabic text option)
    /// <summary>
    /// This reverses UTF-16 code units one by one, so "abc" becomes "cba". Nothing in this class
    /// calls it. Characters stored as two code units (surrogate pairs), and rich-text tags such as
    /// "&lt;b&gt;", would come out reversed as well.
    /// </summary>
    public string FlipString (string input)
    {
        // ToCharArray returns a new array, so reversing it in place leaves the input string
        // untouched. A null input throws here.
        char [] inputToChars = input.ToCharArray ();
        System.Array.Reverse (inputToChars);

        return new string (inputToChars);
    }
    #endregion

    //Tip: Crafting
    private void OnCraftingTipButtonSelected()
    {
        //images to add
        string img1 = "\n\n<size=30><align=\"center\"><sprite index=10><b>+</b><sprite index=10><b>+</b><sprite index=7></align></size>";
        // Each imgN string starts with two newlines, so the icons sit on their own lines below the
        // tip text. The sprite indices refer to the sprite asset assigned to the board's
        // TextMeshPro text.
        string img2 = "\n\n<size=30><align=\"center\"><sprite index=1><b>+</b><sprite index=7></align></size>";
        // This row is set at size 25 rather than 30. It holds four sprites and three plus signs,
        // against three and two in img1, and the smaller size helps the wider row fit the board.
        string img3 = "\n\n<size=25><align=\"center\"><sprite index=5><b>+</b><sprite index=12><b>+</b><sprite index=10><b>+</b><sprite index=11></align></size>";  //here will be the images to show as a combinable effect for the 'mixer. NOTE: For this, you have to go to the sprite asset and select the new "tmp asset" for the images. Also, for the choose image sizing plz also edit the tipTemplate text inside the ScriptableObjects folder and put the index for the coordinatess when presenting. 

        // eng or hebrew (we will use these to display the reading order)
        if (Localization.currentLocaleID == 0)
        {
            //For ENGLISH
            tipBoard.ShowTip("How it works: Select items from your <b><color=#1f6e84>inventory</color></b> to fill crafting slots. Press “craft” and see what you make.\nThe idea: <b><color=#9700b2>Crafting</color></b> is an experimental process. Pairing certain items together will give different results. The stats of your output depend on the strength of your ingredients.\nHint: Here’s something you can try at the <b><color=#9700b2>crafting table</color></b>! It might produce an interesting result…" + img1 + img2 + img3   , false);    //sends to ShowTip, a method and bool that determines if content window will behave like Hebrew (ie. reading order) or not
        }
        else if (Localization.currentLocaleID == 1)
        {
            //For HEBREW
             tipBoard.ShowTip("איך זה עובד: בחר פריטים מהמלאי שלך כדי למלא משבצות יצירה. לחץ על יצירה ותראה מה אתה מכין.\nהרעיון: יצירה היא תהליך ניסיוני. שילוב של פריטים מסוימים יחד ייתן תוצאות שונות. הנתונים הסטטיסטיים של התוצאה שלך תלויים בחוזק המרכיבים.\nרמז: הנה משהו שאתה יכול לנסות ליד שולחן היצירה! זה עשוי להניב תוצאה מעניינת..." + img1 + img2 + img3, true);    //sends to ShowTip, a method and bool that determines if content window will behave like Hebrew (ie. reading order) or not
        }
    }

    //Tip: Damage
    public void OnDamageTipButtonSelected ()
    {
        // eng or hebrew (we will use these to display the reading order)
        if (Localization.currentLocaleID == 0)
        {
            //For ENGLISH
            tipBoard.ShowTip("How it works: Everything in the game has strengths and weaknesses. Some <b><color=#990000>damage types</color></b> will clash or strengthen each other.\nThe idea: The <b><color=#990000>damage type</color></b> the player utilizes becomes a playstyle decision. Some <b><color=#990000>damage types</color></b> cannot be used together when <b><color=#9700b2>crafting</color></b> and will produce a failed result.", false);    //sends to ShowTip, a method and bool that determines if content window will behave like Hebrew (ie. reading order) or not
        }
        else if (Localization.currentLocaleID == 1)
        {
            //For HEBREW
            tipBoard.ShowTip("איך זה עובד: לכל דבר במשחק יש חוזקות וחולשות. סוגי נזק מסוימים יתנגשו או יחזקו זה את זה.\nהרעיון: סוג הנזק שהשחקן מנצל משנה את סגנון משחק. לא ניתן להשתמש בסוגי נזק מסוימים ביחד בעת היצירה אחרת ייצרו תוצאה כושלת.", true);    //sends to ShowTip, a method and bool that determines if content window will behave like Hebrew (ie. reading order) or not
        }
    }

    //Tip: Afflictions
    public void OnAfflictionTipButtonSelected ()
    {
        // eng or hebrew (we will use these to display the reading order)
        if (Localization.currentLocaleID == 0)
        {
            //For ENGLISH
            tipBoard.ShowTip("How it works: Some attacks in the game apply unique effects. The higher the level of the effect, the more intense the impact will be.\nThe idea: These <b><color=#990000>afflictions</color></b> can be infused onto weapons through <b><color=#9700b2>crafting</color></b>. Using them to your advantage can change the player’s combat strategy.", false);    //sends to ShowTip, a method and bool that determines if content window will behave like Hebrew (ie. reading order) or not
        }
        else if (Localization.currentLocaleID == 1)
        {
            //For HEBREW
            tipBoard.ShowTip("איך זה עובד: כמה התקפות במשחק מפעילות אפקטים ייחודיים. ככל שרמת האפקט גבוהה יותר, כך ההשפעה תהיה חזקה יותר.\nהרעיון: ניתן להוסיף את שדרוגי הכח הללו לנשק באמצעות יצירה. שימוש בהם לטובתך יכול לשנות את אסטרטגיית הלחימה של השחקן.", true);    //sends to ShowTip, a method and bool that determines if content window will behave like Hebrew (ie. reading order) or not
        }
    }

    //Tip: Combat System
    public void OnCombatTipButtonSelected ()
    {
        // eng or hebrew (we will use these to display the reading order)
        if (Localization.currentLocaleID == 0)
        {
            //For ENGLISH
            tipBoard.ShowTip("How it works: The player can <b><color=#990000>attack</color></b>, <b><color=#990000>block</color></b>, and <b><color=#990000>dodge</color></b> in response to enemies. Timing these against the enemy’s attack patterns is critical.\nThe idea: The difficulty of combat scales with the progression of the player. Different types of enemies will give different <b><color=#1f6e84>materials</color><b>.", false);    //sends to ShowTip, a method and bool that determines if content window will behave like Hebrew (ie. reading order) or not
        }
        else if (Localization.currentLocaleID == 1)
        {
            //For HEBREW
            tipBoard.ShowTip("איך זה עובד: השחקן יכול לתקוף, לחסום ולהתחמק כתגובה לאויבים. תזמון כל אלה כנגד דפוסי ההתקפה של האויב הוא קריטי.\nהרעיון: הקושי של הקרב עולה משתנה בהתאם להתקדמות השחקן. סוגים שונים של אויבים יתנו חומרים שונים.", true);    //sends to ShowTip, a method and bool that determines if content window will behave like Hebrew (ie. reading order) or not
        }
    }

    //Tip: Random Enemy
    public void OnRandomEnemyTipButtonSelected ()
    {
        // eng or hebrew (we will use these to display the reading order)
        if (Localization.currentLocaleID == 0)
        {
            //For ENGLISH
            tipBoard.ShowTip("How it works: As the player explores, more <b><color=#ffc05a>monsters</color></b> will appear.\nThe idea: There should always be an enemy in the world to collect <b><color=#1f6e84>materials</color><b> from.", false);    //sends to ShowTip, a method and bool that determines if content window will behave like Hebrew (ie. reading order) or not
        }
        else if (Localization.currentLocaleID == 1)
        {
            //For HEBREW
            tipBoard.ShowTip("איך זה עובד: כשהשחקן חוקר את המשחק, יופיעו עוד מפלצות. הרעיון: תמיד צריך להיות אויב בעולם שאפשר לאסוף ממנו חומרים.", true);    //sends to ShowTip, a method and bool that determines if content window will behave like Hebrew (ie. reading order) or not
        }
    }

    //Tip: Codex
    public void OnCodexTipButtonSelected()
    {
        // eng or hebrew (we will use these to display the reading order)
        if (Localization.currentLocaleID == 0)
        {
            //For ENGLISH
            tipBoard.ShowTip("How it works: The codex holds descriptions of all the <b><color=#ffc05a>monsters</color></b> and <b><color=#1f6e84>items</color></b> in the game.\nThe idea: As you explore, more information will be recorded here about your surroundings.", false);    //sends to ShowTip, a method and bool that determines if content window will behave like Hebrew (ie. reading order) or not
        }
        else if (Localization.currentLocaleID == 1)
        {
            //For HEBREW
            tipBoard.ShowTip("איך זה עובד: הקודקס מכיל תיאורים של כל המפלצות והפריטים במשחק.\nהרעיון: מידע חדש יירשם בו ככל שתחקור יותר את סביבתך.", true);    //sends to ShowTip, a method and bool that determines if content window will behave like Hebrew (ie. reading order) or not
        }
    }

    //Tip: Day/Night
    public void OnDayNightCycleButtonSelected()
    {
        // This reset duplicates the one in OnSelect. Its only effect is when the handler is called
        // from elsewhere.
        ResetDataView(scrollRectToReset);  //reset board view whenever new selection is picked

        // eng or hebrew (we will use these to display the reading order)
        if (Localization.currentLocaleID == 0)
        {
            //For ENGLISH
            tipBoard.ShowTip("We want to cycle between day and night in the game. At night, lighting would be much more important to the gameplay. <b><color=#ffc05a>Monsters</color></b> would be more active during this time, and would be able to hide in shadows and behind trees. By staying in the light, the player would become safer, but by venturing into the darkness they would have more opportunity to collect <b><color=#1f6e84>materials</color></b>. During the day, there would still be the occasional monster, but for the most part the player would have the chance to craft, speak to villagers, or collect plants in a safer environment.", false);    //sends to ShowTip, a method and bool that determines if content window will behave like Hebrew (ie. reading order) or not
        }
        else if (Localization.currentLocaleID == 1)
        {
            //For HEBREW
            tipBoard.ShowTip(" .אנחנו רוצים לעבור בין יום ללילה במשחק. בלילה, התאורה תהיה הרבה יותר חשובה למשחקמפלצות יהיו פעילות יותר בזמן הלילה ויוכלו להסתתר בצללים ומאחורי עצים. על ידי זה שנשארים .באור, השחקן יהיה בטוח יותר, אך על ידי חקירה של החושך תהיה לו יותר הזדמנות לאסוף חומריםבמהלך היום, עדיין תהיה מפלצת מדי פעם, אבל לרוב לשחקן תהיה הזדמנות ליצור, לדבר עם אנשי.הכפר, או לאסוף צמחים בסביבה בטוחה יותר", true);    //sends to ShowTip, a method and bool that determines if content window will behave like Hebrew (ie. reading order) or not
        }
    }

    //Tip: Moon Cycle/Blood Moon
    public void OnMoonCycleButtonSelected()
    {
        // See the note on the day/night handler: this reset only matters for direct calls.
        ResetDataView(scrollRectToReset);  //reset board view whenever new selection is picked

        // eng or hebrew (we will use these to display the reading order)
        if (Localization.currentLocaleID == 0)
        {
            //For ENGLISH
            tipBoard.ShowTip("During each night, we want the stage of the moon to shift. Eventually, the cycle will reach the <b><color=#990000>New Moon</color></b> and <b><color=#990000>Full Moon</color></b> phases. During these phases, certain monsters will become especially common and/or dangerous. Every third full moon, there will be a <b><color=#990000>Blood Moon</color></b>. During this time, all monsters will become more active and gain increased strength. If the player has been using potions (see <i>“Potions”</i> section), they will also become stronger. However, if they’ve gone too far, they may lose control.", false);    //sends to ShowTip, a method and bool that determines if content window will behave like Hebrew (ie. reading order) or not
        }
        else if (Localization.currentLocaleID == 1)
        {
            //For HEBREW
            tipBoard.ShowTip("במהלך כל לילה, אנו רוצים ששלב הירח ישתנה.בסופו של דבר, המחזור יגיע לשלבי הירח החדש והירח המלא. במהלך שלבים אלה, מפלצות מסוימות יהפכו נפוצות ו/או מסוכנות במיוחד.כל ירח מלא שלישי, יהיה ירח דם.במהלך הזמן הזה, כל המפלצות יהפכו לפעילות יותר ויצברו כוח מוגבר.אם השחקן השתמש בשיקויים (ראה סעיף שיקויים), הוא יתחזק.עם זאת, שימוש מוגזם בשיקוי, השחקן עלול לאבד שליטה.", true);    //sends to ShowTip, a method and bool that determines if content window will behave like Hebrew (ie. reading order) or not
        }
    }

    //Tip: Potions
    public void OnPotionsButtonSelected()
    {
        // The reset runs before ShowTip, so the new text is laid out at the top.
        ResetDataView(scrollRectToReset);  //reset board view whenever new selection is picked

        // eng or hebrew (we will use these to display the reading order)
        if (Localization.currentLocaleID == 0)
        {
            //For ENGLISH
            tipBoard.ShowTip("Using the <b><color=#9700b2>crafting system</color></b>, we want the primary source of player upgrades to come from potion-making. By mixing the plants of the environment and the monster parts that you retrieve out on your hunts, the player would be able to make their own custom <b><color=#1f6e84>potions</color></b>. Depending on the items that are used as components, the exact effect and potency may change.\nHowever, there is a risk. The more potions that the player uses, the more monstrous they become. They may gain the positive effects of that, such as increased health or extra special attacks, but they would also adopt the negatives. NPCs will be less accommodating towards you. Your need for <b><color=#990000>bloodlust</color></b> will increase as you become more like these creatures. Go too far, and you might become one entirely…", false);    //sends to ShowTip, a method and bool that determines if content window will behave like Hebrew (ie. reading order) or not
        }
        else if (Localization.currentLocaleID == 1)
        {
            //For HEBREW
            tipBoard.ShowTip("באמצעות מערכת היצירה, אנו רוצים שהמקור העיקרי לשדרוגי השחקן יבוא מהכנת שיקויים. על ידי ערבוב של צמחי הסביבה וחלקי המפלצות שאתה צד, השחקן יוכל להכין שיקויים מותאמים אישית.בהתאם לפריטים המשמשים כרכיבים, ההשפעה והעוצמה המדויקת עשויים להשתנות.עם זאת, יש סיכון. ככל שהשחקן משתמש ביותר שיקויים, כך הוא הופך למפלצתי יותר.הם עשויים לקבל את ההשפעות החיוביות של זה, כמו בריאות מוגברת או התקפות מיוחדות במיוחד, אבל הם גם יאמצו את ההשפעות השליליות.דמויות המחשב יהיו פחות נעימים כלפיך.הצורך שלך בתאוות דם יגדל ככל שתהיה יותר כמו המפלצות האלה. שימוש מוגזם בשיקוים, ואולי תהפוך למפלצת…", true);    //sends to ShowTip, a method and bool that determines if content window will behave like Hebrew (ie. reading order) or not
        }
    }

    //Tip: More Player Attacks
    public void OnMorePlayerAttacksButtonSelected()
    {
        // The reset is kept here because this text is long enough to need scrolling.
        ResetDataView(scrollRectToReset);  //reset board view whenever new selection is picked

        // eng or hebrew (we will use these to display the reading order)
        if (Localization.currentLocaleID == 0)
        {
            //For ENGLISH
            tipBoard.ShowTip("As we develop the combat further, we would like to implement more types of player attacks. First of which would likely be a <b><color=#990000>charged attack</color></b>. Because the game is centered around combat, we would like to give players some more variety and depth in how they strategize around fighting each enemy. Having an attack that leaves you vulnerable for a moment, but rewarding if you pull it off, would provide that depth.\nAnother planned attack for the future would be a <b><color=#990000>dash attack</color></b>. This allows for mobility while still dealing damage. However, this might come at the cost of <b><color=#990000>stamina</color></b>, and overall damage output.\nA floating idea that we have currently, but are not set on, is the idea of a <b><color=#990000>perfect dodge</b></color>. If the player is skilled enough to avoid an attack within a small window then we should reward them with something. The working concept right now is, after the <b><color=#990000>dodge</color></b> is completed, allowing the player to attack with a <b><color=#990000>charged attack</color></b> but without the charge-up time involved. This allows for a high-damage rebuttal to the enemy’s attack as a reward for player mastery and skill.", false);    //sends to ShowTip, a method and bool that determines if content window will behave like Hebrew (ie. reading order) or not
        }
        else if (Localization.currentLocaleID == 1)
        {
            //For HEBREW
            tipBoard.ShowTip("ככל שאנו מפתחים את הלחימה עוד יותר, נרצה ליישם עוד סוגים של התקפות.הראשון שבהם ככל הנראה יהיה פיגוע טעון.מכיוון שהמשחק מרוכז סביב לחימה, נרצה לתת לשחקנים קצת יותר גיוון ועומק בתכנון אסטרטגיה סביב לחימה בכל אויב.התקפה שמשאירה אותך פגיע לרגע, אבל מתגמלת אם תצליח אותה, תספק את העומק הזה.\nמתקפה מתוכננת נוספת לעתיד תהיה מתקפת בזק. זה מאפשר ניידות תוך התמודדות עם נזקים.עם זאת, זה עשוי לבוא במחיר של סיבולת, ויצירת הנזק.\nרעיון נוסף שיש לנו כרגע, אבל עדיין לא ודאי, הוא הרעיון של התחמקות מושלמת.אם השחקן מיומן מספיק כדי להימנע מהתקפה בזמן המוקצב אז עלינו לתגמל אותו במשהו.תפיסת העבודה כרגע היא, לאחר השלמת ההתחמקות, לאפשר לשחקן לתקוף בהתקפה טעונה אך ללא זמן הטעינה הכרוך בכך. זה מאפשר ביטול נזק גבוה של התקפת האויב כפרס על שליטה ומיומנות השחקן.", true);    //sends to ShowTip, a method and bool that determines if content window will behave like Hebrew (ie. reading order) or not
        }
    }

    //Tip: New Monster
    public void OnNewMonstersButtonSelected ()
    {
        // A direct call from outside OnSelect still gets a scrolled-to-top board.
        ResetDataView(scrollRectToReset);  //reset board view whenever new selection is picked

        // eng or hebrew (we will use these to display the reading order)
        if (Localization.currentLocaleID == 0)
        {
            //For ENGLISH
            tipBoard.ShowTip("Each <b><color=#ffc05a>monster</color></b> type will have unique attack patterns, and will spawn more frequently in certain <b><color=#1133ff>biomes</color></b>. They will deal specific <b><color=#990000>damage types</color></b> to the player, as well as <b><color=#990000>afflictions</color></b>, and will in turn be strong or weak to certain <b><color=#990000>damage types.</color></b>\nFor example, the <b><color=#ffc05a>Ghoul</color></b> spawns frequently in the graveyard, but less often in the forest. In combat, it will create <b><color=#ffc05a>Fleshspawn</color></b>, which will swarm the player and try to bite them. With a particular attack, the <b><color=#ffc05a>Ghoul</color></b> can grab the player if they try to block. Meanwhile, the <b><color=#ffc05a>Banshee</color></b> spawns more frequently in the forest, and almost never in the graveyard. Its attacks are more range-based and can stun the player, and will require more timed strategy to avoid getting hit.\nWe also plan for our monsters to have more advanced AI in the future. They will have an attack hierarchy so that the player is not immediately swarmed if there are multiple types.", false);    //sends to ShowTip, a method and bool that determines if content window will behave like Hebrew (ie. reading order) or not
        }
        else if (Localization.currentLocaleID == 1)
        {
            //For HEBREW
            tipBoard.ShowTip("לכל סוג מפלצת יהיו דפוסי תקיפה ייחודיים, והוא יתרבה בתדירות גבוהה יותר באזורים אקולוגיים מסוימים. הם יעניקו לשחקן סוגי נזק ספציפיים, ושדרוגי כח, ובתורם יהיו חזקים או חלשים לסוגי נזק מסוימים.\nלדוגמה, השד מתרבה לעתים קרובות בבית הקברות, אך לעתים רחוקות יותר ביער.בלחימה, זה יצור את פלשספאון, אשר יתקוף את השחקן וינסה לנשוך אותו.עם התקפה מסוימת, השד יכול לתפוס את השחקן אם הוא מנסה לחסום. בינתיים, הבנשי מתרבה בתדירות גבוהה יותר ביער, וכמעט אף פעם לא בבית הקברות.ההתקפות שלה מבוססות יותר על טווח ויכולות להמם את השחקן, וידרשו מהשחקן אסטרטגיה מתוזמנת יותר כדי להימנע מפגיעה.אנחנו גם מתכננים שלמפלצות שלנו תהיה בינה מלאכותית מתקדמת יותר בעתיד.תהיה להם היררכיית התקפות כך שהשחקן לא יותקף מיד אם יש מספר סוגים.", true);    //sends to ShowTip, a method and bool that determines if content window will behave like Hebrew (ie. reading order) or not
        }
    }

    //Tip: Weapon Types
    public void OnWeaponTypesButtonSelected()
    {
        // The same reset pattern as the other added topics. Removing it only matters for callers
        // that bypass OnSelect.
        ResetDataView(scrollRectToReset);  //reset board view whenever new selection is picked

        // eng or hebrew (we will use these to display the reading order)
        if (Localization.currentLocaleID == 0)
        {
            //For ENGLISH
            tipBoard.ShowTip("To provide the combat system even more depth, we want to give the game the potential for multiple <b><color=#990000>weapon types</color></b>. Currently, the player only uses a <b><color=#990000>sword</color></b> to attack. In the future, we would like to make other weapons such as a <b><color=#990000>Bow</color></b>, a <b><color=#990000>Scythe</color></b>, or <b><color=#990000>Throwing Axes</color></b>. The bow would provide long-range attacks. The <b><color=#990000>scythe</color></b> would be a heavier-feeling weapon with longer attacks but more damage. The <b><color=#990000>throwing axes</color></b> would be a lighter attack weapon with one of the attacks providing a ranged throw. These would be low-damage but each attack would be in quick succession from each other.", false);    //sends to ShowTip, a method and bool that determines if content window will behave like Hebrew (ie. reading order) or not
        }
        else if (Localization.currentLocaleID == 1)
        {
            //For HEBREW
            tipBoard.ShowTip("כדי לספק יותר עומק למערכת הלחימה, אנחנו רוצים לתת למשחק פוטנציאל למספר סוגי נשק.נכון לעכשיו, השחקן משתמש רק בחרב כדי לתקוף.בעתיד, נרצה לייצר כלי נשק אחרים כמו קשת, חרמש או גרזן הטלה.הקשת תספק התקפות ארוכות טווח.החרמש יהיה נשק כבד יותר עם התקפות ארוכות יותר אך נזק רב יותר.גרזני ההטלה יהיו נשק התקפה קל יותר כאשר אחת ההתקפות תספק מטווח זריקה. אלה יהיו בעלי נזק נמוך אבל כל התקפה תהיה ברצף מהיר אחד אחרי השני.", true);    //sends to ShowTip, a method and bool that determines if content window will behave like Hebrew (ie. reading order) or not
        }
    }

    //Tip: Characters and Village
    public void OnCharactersandVillageButtonSelected()
    {
        // Resets the view before the village text replaces the previous tip.
        ResetDataView(scrollRectToReset);  //reset board view whenever new selection is picked

        // eng or hebrew (we will use these to display the reading order)
        if (Localization.currentLocaleID == 0)
        {
            //For ENGLISH
            tipBoard.ShowTip("<b><color=#1133ff>The Village</color></b> is an area that will be free of <b><color=#ffc05a>monsters</color></b>. Here, the player can interact with the <b><color=#1133ff>Villagers</color></b> through trade or short and simple conversations. The <b><color=#1f6e84>Merchant</color></b> will also roam around <b><color=#1133ff>the village</color></b>, providing the player rare <b><color=#1f6e84>items</color></b> they cannot collect in exchange for certain rare materials or trade <b><color=#1f6e84>items</color></b> from the other <b><color=#1133ff>villagers</color></b>.\nOn a <b><color=#990000>Blood Moon</color></b>, <b><color=#ffc05a>monsters</b></color> can invade <b><color=#1133ff>the village</color></b>, and villagers may be taken. If too many are lost, the player will have failed their goal and the current run will end.", false);    //sends to ShowTip, a method and bool that determines if content window will behave like Hebrew (ie. reading order) or not
        }
        else if (Localization.currentLocaleID == 1)
        {
            //For HEBREW
            tipBoard.ShowTip("הכפר הוא אזור שיהיה נקי ממפלצות. כאן, השחקן יכול ליצור אינטראקציה עם הכפריים באמצעות מסחר או שיחות קצרות ופשוטות.הסוחר גם ישוטט ברחבי הכפר, ויספק לשחקן פריטים נדירים שהם לא יכולים לאסוף, בתמורה לחומרים נדירים מסוימים או פריטים למסחר משאר הכפריים.בירח הדם, מפלצות יכולות לפלוש לכפר, ותושבי הכפר עלולים להילקח. אם יותר מדי יאבדו, השחקן ייכשל במטרתו והמשחק הנוכחי תסתיים.", true);    //sends to ShowTip, a method and bool that determines if content window will behave like Hebrew (ie. reading order) or not
        }
    }
    
    //Tip: The Shack
    public void OnShackButtonSelected()
    {
        // Resets the view before the shack text is shown.
        ResetDataView(scrollRectToReset);  //reset board view whenever new selection is picked

        // eng or hebrew (we will use these to display the reading order)
        if (Localization.currentLocaleID == 0)
        {
            //For ENGLISH
            tipBoard.ShowTip("<b><color=#1133ff>The Shack</color></b> is where the player will be able to craft and record information they’ve gathered. It will house the <b><color=#9700b2>Anvil</color></b>, where the player can access weapon crafting, and the <b><color=#9700b2>Cauldron</color></b>, which would open the potion crafting menu. <b><color=#674ea7>Abigail</color></b> will reside in <b><color=#1133ff>the shack</color></b> as well. She will allow the player to unlock any pages of <b><color=#674ea7>the Codex</color></b> the player has found, as well as noting down any discoveries (see <i>“Codex Entries”</i> section). Finally, this is where the player will find their <b><color=#1f6e84>Storage</color></b>, where they can keep anything they don’t want in their <b><color=#1f6e84>inventory</color></b>. <b><color=#1133ff>The shack</color></b> will be an area free of <b><color=#ffc05a>monsters</color></b>, where the player can take on calmer tasks before returning to more intense gameplay.", false);    //sends to ShowTip, a method and bool that determines if content window will behave like Hebrew (ie. reading order) or not
        }
        else if (Localization.currentLocaleID == 1)
        {
            //For HEBREW
            tipBoard.ShowTip("הצריף הוא המקום בו השחקן יוכל לצור ולשמור מידע שאסף.הוא יכיל את הסדן, שבו השחקן יכול לגשת ליצירת נשק, ואת הקדירה, שתפתח את תפריט יצירת השיקויים.אביגיל תתגורר בצריף גם כן. היא תאפשר לשחקן לפתוח כל עמוד בקודקס שהשחקן מצא, כמו גם לרשום את כל התגליות (ראה סעיף ערכי קודקס). לבסוף, זה המקום שבו השחקן ימצא את האחסון שלו, שבו הם יכולים לשמור כל דבר שהם לא רוצים במלאי שלהם.הצריף יהיה אזור נקי ממפלצות, שבו השחקן יכול לקחת על עצמו משימות רגועות יותר לפני שיחזור למשחק אינטנסיבי יותר.", true);    //sends to ShowTip, a method and bool that determines if content window will behave like Hebrew (ie. reading order) or not
        }
    }

    //Tip: Codex Entries
    public void OnCodexEntriesButtonSelected()
    {
        // This text has several paragraphs separated by "\n". Without the reset, a previous scroll
        // offset would hide its opening.
        ResetDataView(scrollRectToReset);  //reset board view whenever new selection is picked

        // eng or hebrew (we will use these to display the reading order)
        if (Localization.currentLocaleID == 0)
        {
            //For ENGLISH
            tipBoard.ShowTip("<b><color=#674ea7>The Codex</color></b> logbook will be the player’s guide to the world of <b><i><color=#1f6e84>Hunter’s Requiem</color></i></b>. This book will have details about every <b><color=#ffc05a>monster</color></b> they face, every <b><color=#1f6e84>item</color></b> they encounter, and every <b><color=#1f6e84>potion</color></b> and <b><color=#990000>weapon</color></b> they craft. Over time they will be unlocking these entries as they discover more things in the environment.\n<b><color=#ffc05a>Monsters</color></b> will have their own detailed pages about what is known and unknown about them to the player. These pages will also have helpful tips unlock about how to fight them as the player kills more and more of that <b><color=#ffc05a>monster</color></b> type.\n<b><color=#674ea7>The Codex</color></b> will also keep track of your past attempts at crafting recipes. Because the <b><color=#9700b2>crafting system</color></b> will be experimental in trying different items together for unknown results, <b><color=#674ea7>the Codex</color></b> will keep track of what you’ve already tried before.\nHowever, the player will not instantly unlock these entries. The main author of this book and the lorekeeper of the game is <b><color=#674ea7>Abigail</color></b>. Returning to her at <b><color=#1133ff>the shack</color></b> will unlock any new entries for the player. Part of the reason for <b><color=#674ea7>Abigail</color></b> to be your <b><color=#674ea7>Codex</color></b> keeper is to help reinforce the game loop of having the player return to the shack every so often. Both for <b><color=#674ea7>Codex</color></b> entries and lore, and also for steady upgrading of equipment and crafting of potions.", false);    //sends to ShowTip, a method and bool that determines if content window will behave like Hebrew (ie. reading order) or not
        }
        else if (Localization.currentLocaleID == 1)
        {
            //For HEBREW
            tipBoard.ShowTip("יומן הקודקס יהיה המדריך של השחקן לעולם של צייד האופל. בספר הזה יהיו פרטים על כל מפלצת איתם הם מתמודדים, כל פריט שהם נתקלים בו, וכל שיקוי ונשק שהם מייצרים.עם הזמן הם יפתחו את הערכים האלה ככל שהם יגלו דברים נוספים בסביבה.\nלמפלצות יהיו דפים מפורטים משלהן לגבי מה שידוע ולא ידוע לגביהן לשחקן.בדפים האלה יהיו גם טיפים מועילים לגבי איך להילחם במפלצות בזמן שהשחקן הורג עוד ועוד מסוג המפלצת הזה.הקודקס גם יעקוב אחר ניסיונות העבר שלך ליצור מתכונים. מכיוון שמערכת היצירה תהיה נסיונית בניסיון של חיבור פריטים שונים יחד לתוצאות לא ידועות, הקודקס יעקוב אחר מה שכבר ניסית בעבר.\nעם זאת, השחקן לא יפתח את הערכים הללו באופן מיידי.המחברת הראשית של ספר זה ומחזיקת הידע של המשחק היא אביגיל. חזרה אליה בצריף תבטל את הנעילה של כל כניסה חדשה עבור השחקן.חלק מהסיבה שאביגיל היא שומרת הקודקס שלך היא לעזור לחזק את לולאת המשחק שבו השחקן חוזר לצריף מדי כמה זמן.גם עבור ערכי קודקס ומידע, וגם עבור שדרוג קבוע של ציוד ויצירת שיקויים.", true);    //sends to ShowTip, a method and bool that determines if content window will behave like Hebrew (ie. reading order) or not
        }
    }
}
