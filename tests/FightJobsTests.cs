using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 7-13, 21 and 22, played in Main Scene through the example's layout and input lines, and the
/// combat rules they rest on.
/// </summary>
public class FightJobsTests : SceneTests
{
    public FightJobsTests()
    {
        Play.Start("Main Scene");
    }

    private static AdultGhoulMovement Ghoul => GameObject.Find("Ghoul").GetComponent<AdultGhoulMovement>();

    /// <summary>Walks up to the ghoul and runs until its first hit lands; it hits every 122 frames after.</summary>
    private void UntilTheGhoulsFirstHit()
    {
        Lines("d 80");
        for (int frame = 0; frame < 600 && Count("Player took 30 damage!") == 0; frame++)
        {
            Lines("wait 1");
        }
        Assert.Equal(1, Count("Player took 30 damage!"));
    }

    [Fact]
    public void WasdMovesAndFacesAndThePlayerSlidesToAStopWithItsSpriteTilted()
    {
        Lines("d 40");
        Assert.InRange(Player.transform.position.x, 2.5f, 3.5f);
        Assert.False(Player.isFacingLeft);
        Lines("wait 30");
        float stopped = Player.transform.position.x;
        Lines("wait 30");
        Assert.Equal(stopped, Player.transform.position.x);

        Lines("a");
        Assert.True(Player.isFacingLeft);
        // Held keys take the hunter to the strip's back and front edges and no further.
        Lines("w 60");
        Assert.InRange(Player.transform.position.z, 4.6f, 4.62f);
        Lines("s 200");
        Assert.InRange(Player.transform.position.z, 2.13f, 2.15f);

        foreach (Transform character in new[] { Player.transform, Ghoul.transform })
        {
            // Turned 30 degrees about x, the sprite's up leans half a unit into the depth.
            Assert.InRange((character.GetChild(0).rotation * new Vector3(0f, 1f, 0f)).z, 0.49f, 0.51f);
        }
    }

    [Fact]
    public void ARollDashesTheFacingWayAndASecondWaitsForTheCooldown()
    {
        Lines("leftShift", "wait 30");
        float rolled = Player.transform.position.x;
        Assert.True(rolled < -1.5f);

        Lines("leftShift", "wait 20");
        Assert.Equal(rolled, Player.transform.position.x);

        Lines("wait 30", "leftShift", "wait 20");
        Assert.True(Player.transform.position.x < rolled - 1.5f);
    }

    [Fact]
    public void ABlockStopsHitsFromTheFrontOnlyAndAPerfectBlockPushesAndStunsTheGhoul()
    {
        // A ghoul on its own (its fleshspawn would hit too), every 122 frames from its first hit.
        Ghoul.fleshspawnCountLimit = 0;
        UntilTheGhoulsFirstHit();
        float health = Player.currentHealth;

        // The next hit lands 62 frames into a block facing it: a plain block, no damage.
        Lines("wait 60", "e 70");
        Assert.Equal(health, Player.currentHealth);
        Assert.False(Ghoul.stunHaloObject.activeSelf);

        // A block begun just before the hit is perfect: the ghoul is pushed away, then stands stunned.
        Lines("wait 105");
        float ghoulX = Ghoul.transform.position.x;
        Lines("e 40");
        Assert.Equal(health, Player.currentHealth);
        Assert.True(Ghoul.transform.position.x > ghoulX + 1.5f);
        Assert.True(Ghoul.stunHaloObject.activeSelf);
        ghoulX = Ghoul.transform.position.x;
        Lines("wait 60");
        Assert.Equal(ghoulX, Ghoul.transform.position.x);

        // Turned away, a plain block lets its next hit through.
        Lines("a", "wait 84", "e 120");
        Assert.Equal(health - 30f, Player.currentHealth);
    }

    [Fact]
    public void ASwordHitDealsThirtyShowsItsDamageForASecondAndSpillsBlood()
    {
        Lines("d 90", "wait 40", "space", "wait 20");
        Assert.Equal(70f, Ghoul.currentHealth);
        List<TextMeshPro> texts = UnityEngine.Object.FindObjectsOfType<TextMeshPro>().Where(t => t.text == "30").ToList();
        Assert.NotEmpty(texts);
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<ParticleSystem>(), p => p.name == "Blood(Clone)" && p.transform.position == Ghoul.transform.position);

        Lines("wait 60");
        Assert.All(texts, t => Assert.True(t == null));
    }

    [Fact]
    public void TheGhoulChasesHitsEveryTwoSecondsAndSpawnsLeashedFleshspawnUpToItsLimit()
    {
        Lines("d 80", "wait 1");
        Assert.True(Ghoul.isAlerted);
        Assert.Equal(1, Ghoul.numberOfChildrenSpawned);
        Lines("wait 150");
        Assert.True(Ghoul.transform.position.x < 8.5f);
        Assert.True(GameObject.Find("HealthBarFront").GetComponent<Image>().fillAmount < 1f);
        Assert.Equal(1, Count("Player took 30 damage!"));

        // Blocking towards them, the hunter outlasts five spawns; no sixth comes.
        Lines("e 1560");
        Assert.Equal(5, Ghoul.numberOfChildrenSpawned);
        Assert.Equal(5, UnityEngine.Object.FindObjectsOfType<BabyGhoulMovement>().Length);

        // Run off: out of the leash the fleshspawn go back to the ghoul.
        Lines("a 240");
        Assert.True(Vector3.Distance(Player.transform.position, Ghoul.transform.position) > 5f);
        Assert.All(UnityEngine.Object.FindObjectsOfType<BabyGhoulMovement>(),
            f => Assert.True(Vector3.Distance(f.transform.position, Ghoul.transform.position) < 2.6f));
    }

    [Fact]
    public void AKilledGhoulDropsItsHeartEntersTheCodexAndANewGhoulAppearsOffScreen()
    {
        Lines("d 90", "wait 40");
        AdultGhoulMovement ghoul = Ghoul;
        for (int i = 0; i < 4; i++)
        {
            Lines("space", "wait 20");
        }
        Assert.True(ghoul.dead);
        Assert.Null(GameObject.Find("Ghoul"));

        // The heart dropped at the hunter's feet and was picked up.
        Assert.Contains(Player.inventory.items.SelectMany(row => row), item => item.itemName == "Ghoul Heart");

        Camera camera = Camera.main;
        float halfView = camera.aspect * camera.orthographicSize + 2f;
        GameObject newGhoul = GameObject.Find("Ghoul(Clone)");
        Assert.True(Mathf.Abs(newGhoul.transform.position.x - camera.transform.position.x) > halfView);

        Lines("tab", "e", "wait", "click MonsterButton");
        Assert.Equal("Adult Ghoul", GameObject.Find("CodexName").GetComponent<TMP_Text>().text);
        // With no clear spot left on the stage, the next death spawns no ghoul and the game goes on.
        EnemyManager.Singleton.noSpawnRadius = 1000f;
        var kill = new Thread(() => newGhoul.GetComponent<AdultGhoulMovement>().TakeDamage(1000f)) { IsBackground = true };
        kill.Start();
        Assert.True(kill.Join(10000));
        Lines("wait");
        Assert.Null(GameObject.Find("Ghoul(Clone)"));
    }

    [Fact]
    public void ADeadHunterVanishesAndTheScreenFadesOutToGameOver()
    {
        Lines("d 80");
        for (int frame = 0; frame < 900 && !Player.dead; frame++)
        {
            Lines("wait 1");
        }
        Assert.True(Player.dead);
        Assert.False(Player.GetComponentInChildren<SpriteRenderer>().enabled);

        Lines("wait 30");
        Assert.InRange(GameObject.Find("FadeScreen").GetComponent<Image>().color.a, 0.3f, 0.7f);
        Lines("wait 40");
        Assert.Equal("GameOver", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void WalkingOffAnEndFadesAndBringsTheHunterInAtTheOtherAmongNewGhouls()
    {
        GameObject firstGhoul = GameObject.Find("Ghoul");
        Image fade = GameObject.Find("LoopFade").GetComponent<Image>();
        Lines("w 60");
        for (int frame = 0; frame < 600 && fade.color.a < 0.9f; frame++)
        {
            Lines("d");
        }
        Assert.True(Player.transform.position.x > 35f);
        Assert.InRange(Player.transform.position.z, 4.6f, 4.62f);
        Assert.Equal(HunterStates.invincible, Player.currentCondition);

        Lines("wait 60");
        Assert.Equal(0f, fade.color.a);
        Assert.Equal(HunterStates.normal, Player.currentCondition);
        Assert.InRange(Player.transform.position.x, -37f, -36f);
        Assert.True(firstGhoul == null);
        GameObject[] ghouls = GameObject.FindGameObjectsWithTag("Enemy");
        Assert.InRange(ghouls.Length, 2, 3);
        Assert.All(ghouls, g => Assert.True(Vector3.Distance(g.transform.position, Player.transform.position) >= 8f));

        Lines("a 60", "wait 70");
        Assert.InRange(Player.transform.position.x, 33f, 34f);
    }

    [Fact]
    public void OReloadsTheLevelAndItsNewPlayerAndMenusTakeOver()
    {
        PlayerCharacter first = Player;
        Lines("d 20", "o", "wait");
        Assert.True(first == null);
        Assert.NotSame(first, Player);
        Assert.Equal(0f, Player.transform.position.x);

        Lines("d 20");
        Assert.True(Player.transform.position.x > 0.5f);
        Lines("tab", "wait");
        Assert.NotNull(GameObject.Find("InventoryMenu"));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void RollingThroughAHitTakesNoDamage()
    {
        UntilTheGhoulsFirstHit();
        Lines("wait 116", "leftShift", "wait 8");
        Assert.Equal(1, Count("Player took 30 damage!"));
    }

    [Fact]
    public void EveryAttackingElementScalesTheDamageALongerEffectReplacesTheOldAndTheUnkillableAndTheDeadTakeNone()
    {
        AdultGhoulMovement ghoul = Ghoul;
        ghoul.TakeDamage(30f, new List<ElementalType> { ElementalType.Kinetic, ElementalType.ToxicM });
        Assert.Equal(55f, ghoul.currentHealth);

        // A longer stun of the same kind replaces the one on the ghoul and is the one started.
        ghoul.TakeDamage(0f, null, new StatusEffect("stun", StatusEffect.StatusEffectType.Stunned, 1f));
        ghoul.TakeDamage(0f, null, new StatusEffect("stun", StatusEffect.StatusEffectType.Stunned, 3f));
        Assert.Equal(1, Count("Ghoul should now be stunned for 3 seconds"));

        Build.Set(ghoul, "killable", false);
        ghoul.TakeDamage(30f);
        Assert.Equal(55f, ghoul.currentHealth);
        Build.Set(ghoul, "killable", true);
        ghoul.TakeDamage(60f);
        Assert.True(ghoul.dead);
        ghoul.TakeDamage(30f);
        Assert.Equal(-5f, ghoul.currentHealth);
    }
}
