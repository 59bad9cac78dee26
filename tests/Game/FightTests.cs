/*
 * Plays fights in the game scene that GameTest launches, clicking attack buttons and advancing
 * time. The helpers find fighters, sliders and hurt boxes by object path, and health is read from
 * the PlayerHP and OpponentHP sliders. Tap clicks and then waits, so a move has time to land.
 * Damage seen across the tests is 10 for a punch and 15 for a kick.
 */
using System.Linq;
using DalbeNix.Core.Save;
using Game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FightTests : GameTest
{
    private static Fighter Fighter(string name) => GameObject.Find(name).GetComponent<Fighter>();
    private static float Value(string slider) => GameObject.Find(slider).GetComponent<Slider>().value;
    private static HurtBox HurtBox(string fighter) => GameObject.Find(fighter + "/HurtBox").GetComponent<HurtBox>();

    /// <summary>
    /// The default wait of 0.6 s lets a move finish; shorter waits check a fighter in the middle of
    /// a move.
    /// </summary>
    private static void Tap(string attack, float wait = 0.6f)
    {
        EngineHost.Click(attack);
        EngineHost.Advance(wait);
    }

    /// <summary>The fight begins with the opponent standing still (no AI, no knock-back).</summary>
    private static void BeginAgainstAStill(string opponent = "Opponent")
    {
        Enter();
        Fighter(opponent).enabled = false;
    }

    [Fact]
    public void TapsKnockTheOpponentOutIntoTheWinMenuAndTheNextLevelAndAnIdlePlayerIsKnockedOut()
    {
        Enter();
        // On level 1 the player starts with 100 HP and the opponent with 40.
        Assert.Equal((100f, 40f), (Value("PlayerHP"), Value("OpponentHP")));
        Tap("Punch");
        Tap("Punch");
        Assert.Equal("Combo x2", TextOf("Combo"));
        // At most eight more punches are thrown, and the loop stops as soon as the win menu shows.
        for (int i = 0; i < 8 && !ShownMenus().Contains("WinMenu"); i++)
            Tap("Punch");
        Assert.Equal(new[] { "GameUI", "WinMenu" }, ShownMenus().OrderBy(m => m));
        Assert.Equal(0f, Value("OpponentHP"));
        // At the end the FightCam sits midway between the two fighters, checked to one decimal.
        float middle = (Fighter("Player").transform.position.x + Fighter("Opponent").transform.position.x) / 2f;
        Assert.Equal(middle, GameObject.Find("FightCam").transform.position.x, 1);
        Assert.NotNull(GameObject.Find("FinishCam"));

        Click("Next");
        Assert.Equal(new[] { "StartMenu", "HomeScreenMenu" }, ShownMenus());
        Enter();
        // The level 2 opponent starts with 60 HP.
        Assert.Equal(("Level 2", 60f), (TextOf("LevelText"), Value("OpponentHP")));
        // A player who does nothing for 20 s is knocked out by the active opponent.
        EngineHost.Advance(20f);
        Assert.Contains("LooseMenu", ShownMenus());
        Assert.Equal(0f, Value("PlayerHP"));
    }

    [Fact]
    public void AShieldThrowsTheAttackerBackAndAnEnemyStrikingOneRestartsTheLevel()
    {
        BeginAgainstAStill();
        HurtBox("Opponent").shield = true;
        // A shield takes no damage and throws the attacker back, which shows as a negative x
        // velocity 0.2 s after the tap.
        Tap("Punch", 0.2f);
        Assert.Equal(40f, Value("OpponentHP"));
        Assert.True(Fighter("Player")._rigidbody.velocity.x < 0f);

        Fighter("Opponent").enabled = true;
        HurtBox("Player").shield = true;
        // When the opponent strikes the player's shield, the level restarts, which returns to the
        // home screen and logs the progression time.
        EngineHost.Advance(2f);
        Assert.Equal(new[] { "StartMenu", "HomeScreenMenu" }, ShownMenus());
        Assert.Contains(Log, line => line.StartsWith("Progression time:"));
    }

    [Fact]
    public void AFistOnAHeadBoxHurtsNothingAndABlowToTheHeadHurtsTwiceAsMuchAsOneToTheBody()
    {
        BeginAgainstAStill();
        HurtBox("Opponent").head = true;
        Tap("Punch");
        Assert.Equal(40f, Value("OpponentHP"));

        // Hurt with the same arguments takes 20 from a head box (40 to 20) and 10 from a body box
        // (20 to 10).
        HurtBox("Opponent").Hurt(0.5f, 1f);
        Assert.Equal(20f, Value("OpponentHP"));
        HurtBox("Opponent").head = false;
        HurtBox("Opponent").Hurt(0.5f, 1f);
        Assert.Equal(10f, Value("OpponentHP"));
    }

    [Fact]
    public void AKnockedDownFighterTakesNoBlowsUntilItGetsUp()
    {
        BeginAgainstAStill();
        // Setting knockDown on the player's hit box makes the first punch knock the opponent down:
        // it takes 10 (40 to 30), and the second punch lands while it is down and does nothing.
        EngineHost.Set(GameObject.Find("Player/HitBox").GetComponent<HitBox>(), "knockDown", true);
        Tap("Punch");
        Tap("Punch");
        Assert.Equal(30f, Value("OpponentHP"));
        Assert.Contains("KnockDown", Fighter("Opponent").GetComponent<Animator>().Triggers);

        // After a second the opponent gets up, and the next punch hits again, 30 to 20.
        EngineHost.Advance(1f);
        Tap("Punch");
        Assert.Equal(20f, Value("OpponentHP"));
        Assert.Contains("GetUp", Fighter("Opponent").GetComponent<Animator>().Triggers);
    }

    [Fact]
    public void AnAttackWaitsForItsCoolDownAndAnyMoveForTheMoveBefore()
    {
        BeginAgainstAStill();
        // Only the first kick lands (40 - 15 = 25). The punch 0.1 s later waits on that move, and
        // the second kick is still in its cool-down, which the Cooldown slider shows.
        Tap("Kick", 0.1f);
        Tap("Punch", 0.5f);
        Tap("Kick");
        Assert.Equal(25f, Value("OpponentHP"));
        Assert.InRange(Value("Kick/Cooldown"), 0.1f, 0.5f);

        // A punch (10) then, after the cool-down, a kick (15) take the opponent from 25 to 0.
        Tap("Punch");
        EngineHost.Advance(0.4f);
        Tap("Kick");
        Assert.Equal(0f, Value("OpponentHP"));
    }

    [Fact]
    public void ABossHadoukenFliesIntoThePlayer()
    {
        // A save at level index 2 makes the relaunch start on the boss level.
        SaveManager<GameSaveData>.Save(new GameSaveData { level = 2 }, "GameSave.json");
        Relaunch();
        BeginAgainstAStill();
        Fighter("Opponent").PerformAttack(2);
        EngineHost.Advance(1f);
        Assert.Contains("HurtBox", Log);
        // The hadouken's hit logs "HurtBox" and takes 22.5 from the player's 100.
        Assert.Equal(77.5f, Value("PlayerHP"));
    }
}
