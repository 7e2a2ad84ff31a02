/*
 * xUnit tests that each load a scene and drive it with text command lines through Commands.Run,
 * then assert on the objects the scene holds. Helpers build on one another: Load registers the
 * scenes, reseeds the stub Random and loads by build index, StartMatch joins and readies two
 * players, Walk turns a target point into a stick move, a wait and a stop, and Give and
 * LooseCarrot put power-ups and carrots into play directly. The tests share static state such as
 * Engine, Commands.players and the stub Random, so the assembly attribute keeps them from running
 * in parallel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads one of play's scenes and drives it with play's own commands.
/// </summary>
public class GameTests
{
    private static void Load(int scene)
    {
        Scenes.Register();
        // This restarts the stub's random sequence from seed 1 before the scene is built, so each
        // test sees the same draws whatever ran before it, which the fixed waits and counts below
        // depend on.
        Random.InitState(1);
        Engine.Load(scene);
    }

    /// <summary>
    /// The lines run in order and their replies are joined, so a test can compare the reply of a
    /// single command, as with "nobody joins".
    /// </summary>
    private static string Run(params string[] lines) => string.Concat(lines.Select(Commands.Run));

    private static T Find<T>() => Object.FindObjectOfType<T>();

    /// <summary>
    /// Commands number players from 1, but Commands.players is indexed from 0.
    /// </summary>
    private static GameObject Player(int number) => Commands.players[number - 1].gameObject;

    private static bool CanMove(int number) => Player(number).GetComponent<SimpleControllerGameplay>().canMove;

    private static PlayerScript Script(int number) => Player(number).GetComponent<PlayerScript>();

    private static SuperPowerController Power(int number) => Player(number).GetComponent<SuperPowerController>();

    /// <summary>
    /// Holds the stick toward (x, z) for as long as it takes at the default speed.
    /// </summary>
    private static void Walk(int number, float x, float z)
    {
        // The target is taken at y 7, so the y part of the way is zero only while the player
        // stands at that height; from (3, 7, 0) to (3, 7, -6) the way is (0, 0, -6).
        var way = new Vector3(x, 7, z) - Player(number).transform.position;
        // x and z over the magnitude give a unit stick, here (0, -1), held for distance / 5 s,
        // which is 1.2 s for 6 units at the default speed of 5 asserted later; the last 0.02 s is
        // one more stub tick after the stop.
        Run($"{number} move {way.x / way.magnitude} {way.z / way.magnitude}", $"wait {way.magnitude / 5}", $"{number} move 0 0", "wait 0.02");
    }

    /// <summary>
    /// Player 1 is blue at (9, 0) and player 2 red at (3, 0), both facing +z.
    /// </summary>
    private static GameManager StartMatch()
    {
        Load(2);
        // The tests built on this treat the match as running once the 4.1 s wait after both
        // players ready has passed.
        Run("join", "join", "1 ready", "2 ready", "wait 4.1");
        return Find<GameManager>();
    }

    /// <summary>
    /// Hands a power-up of the pouch's drop table over as the pouch does.
    /// </summary>
    private static GameObject Give(int number, string name)
    {
        // The prefab is looked up by name in the drop table of the pouch prefab that
        // PowerUpsManager holds; First throws if no entry has that name.
        var prefab = Find<PowerUpsManager>().gachaPrefab.GetComponent<PowerUpGacha>().dropTable.First(p => p.name == name);
        var powerUp = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
        // The copy goes straight to CollectSuperPower, skipping the pouch and its random draw.
        Power(number).CollectSuperPower(powerUp);
        return powerUp;
    }

    /// <summary>
    /// Player 2 walks to the first carrot grown and pulls it.
    /// </summary>
    private static HoleMechanic PullTheFirstCarrot()
    {
        // Together with the time StartMatch has already spent, the extra 2 s puts the clock past
        // the 6.1 s by which a hole is expected to have grown a carrot.
        Run("wait 2");
        // First throws if no hole has Spawned set yet.
        var hole = Find<CarrotSpawnMechanic>().wholes.First(h => h.Spawned);
        Walk(2, hole.transform.position.x, hole.transform.position.z);
        Run("2 pull", "wait 0.1");
        return hole;
    }

    /// <summary>
    /// The carrot is a copy of the player's drop prefab, placed at y 7 so that a Walk to the same
    /// (x, z) touches it.
    /// </summary>
    private static GameObject LooseCarrot(int number, float x, float z) =>
        Object.Instantiate(Script(number).dropPrefab, new Vector3(x, 7, z), Quaternion.identity);

    [Fact]
    public void JoinersFillTheSmallerTeamWithTiesToTeam2()
    {
        Load(2);
        Run("join", "join", "join", "join");
        var joining = Find<InputObjectController>();
        var blue = (PlayerScript.Team.Team2, joining.team2SpawnPoint, joining.superPowerIconsTeam2, Color.blue);
        var red = (PlayerScript.Team.Team1, joining.team1SpawnPoint, joining.superPowerIconsTeam1, Color.red);
        // Each joiner goes to the smaller team, and ties go to Team2 (blue): joiner 1 takes Team2
        // slot 0, joiner 2 Team1 slot 0, joiner 3 Team2 slot 1 and joiner 4 Team1 slot 1.
        var expected = new[] { (blue, 0), (red, 0), (blue, 1), (red, 1) };
        for (int i = 0; i < 4; i++)
        {
            // The slot picks the icon from that team's list and is also the controller's
            // playerIndex.
            var ((team, spawn, icons, colour), slot) = expected[i];
            Assert.Equal(team, Script(i + 1).team);
            Assert.Equal(spawn.position, Player(i + 1).transform.position);
            Assert.Same(icons[slot], Power(i + 1).superPowerIcon);
            Assert.Equal(slot, Player(i + 1).GetComponent<SimpleControllerGameplay>().playerIndex);
            Assert.Equal(colour, Script(i + 1).teamIndicators[0].startColor);
            Assert.Equal(team.ToString(), Player(i + 1).GetComponent<SimpleControllerGameplay>().statusText.text);
        }
    }

    [Fact]
    public void EvenReadyTeamsCountDownThenOpenTheDoorsAndStart()
    {
        Load(2);
        var joining = Find<InputObjectController>();
        Run("join", "join", "join", "1 ready", "2 ready", "3 ready", "wait 1");
        // Three ready players split 2 to 1, so after 1 s the countdown has not been triggered.
        Assert.Empty(joining.countdownText.triggers);
        Run("join", "4 ready", "wait 3.9");
        // The fourth joiner evens the teams at 2 to 2, and 3.9 s after the readies the Countdown
        // trigger has been set exactly once.
        Assert.Equal(new[] { "Countdown" }, joining.countdownText.triggers);
        // A join during the countdown is refused, and its reply text is compared.
        Assert.Equal("nobody joins\n", Run("join"));
        Assert.False(joining.gameManager.isGameStarted);
        Run("wait 1.2");
        Assert.True(joining.gameManager.isGameStarted);
        // The forward x of each door is rounded to three places, so float error from the rotation
        // does not break the comparison with +1 and -1.
        Assert.Equal(new[] { 1f, -1f }, joining.doors.Select(d => MathF.Round(d.transform.forward.x, 3)));
        Assert.Equal("01:58", joining.gameManager.timerText.text);
        Assert.True(joining.gameManager.powerUpManager.activeInHierarchy);
    }

    [Fact]
    public void ACarrotGrowsInAnEmptyHoleAfterARandomWait()
    {
        Load(2);
        var holes = Find<CarrotSpawnMechanic>().wholes;
        // No carrot by 1.9 s but one by 6.1 s, so under seed 1 the first random growth falls
        // between those times.
        Run("wait 1.9");
        Assert.DoesNotContain(holes, h => h.Spawned);
        Run("wait 4.2");
        var hole = holes.First(h => h.Spawned);
        Assert.True(hole.GetComponent<BoxCollider>().enabled);
        // The carrot is the hole's second child and sits at the hole's own position.
        Assert.Equal(hole.transform.position, hole.transform.GetChild(1).position);
    }

    [Fact]
    public void PullingFreezesThePlayerForHalfASecondThenHeHoldsTheCarrot()
    {
        var manager = StartMatch();
        Walk(2, 9, -6);
        var hole = PullTheFirstCarrot();
        // 0.1 s into the pull the player is already frozen and the hole already counts as empty;
        // 0.5 s later he can move again and holds the carrot.
        Assert.False(CanMove(2));
        Assert.False(hole.Spawned);
        Run("wait 0.5");
        Assert.True(CanMove(2));
        Assert.True(Script(2).isHoldingCarrot && Script(2).carrot.activeSelf);
        // Only one child stays on the hole, and it is active.
        Assert.Equal(1, hole.transform.childCount);
        Assert.True(hole.transform.GetChild(0).gameObject.activeSelf);
        Walk(2, 3, -6);
        // Player 2 is red (Team1), so a pull with the carrot at (3, -6) scores for basket1.
        Run("2 pull", "wait 0.02");
        Assert.Equal(1, manager.basket1.score);
    }

    [Fact]
    public void AStunDuringThePullKeepsThePlayerFrozenAndEmptyHanded()
    {
        StartMatch();
        PullTheFirstCarrot();
        // The stun lands while the pull is still running; once the pull time has passed the player
        // is expected to stay frozen and get no carrot.
        Script(2).OnStun(2);
        Run("wait 0.5");
        Assert.False(CanMove(2) || Script(2).carrot.activeSelf);
    }

    [Fact]
    public void ACarrotTakenToTheOwnBasketScoresInTheHud()
    {
        var manager = StartMatch();
        LooseCarrot(2, 3, -3);
        Walk(2, 3, -3);
        // Walking to the own basket with the carrot is enough to score; no pull is sent, and both
        // the score and the team one text show 1.
        Walk(2, 3, -6);
        Assert.Equal(1, manager.basket1.score);
        Assert.Equal("1", manager.teamOneScoreText.text);
        Assert.False(Script(2).isHoldingCarrot || Script(2).carrot.activeSelf);
    }

    [Fact]
    public void AnEmptyHandedPullAtTheRivalBasketStealsACarrot()
    {
        var manager = StartMatch();
        manager.basket1.score = 2;
        // Blue player 1 pulls empty-handed at red's basket, taking one of its 2 carrots, and
        // carrying it to (9, -6) scores it for basket2.
        Walk(1, 3, -6);
        Run("1 pull", "wait 0.02");
        Assert.Equal(1, manager.basket1.score);
        Assert.True(Script(1).isHoldingCarrot);
        Walk(1, 9, -6);
        Assert.Equal(1, manager.basket2.score);
    }

    [Fact]
    public void TouchingALooseCarrotWithEmptyHandsPicksItUp()
    {
        StartMatch();
        var loose = LooseCarrot(2, 3, -3);
        Walk(2, 3, -3);
        Assert.True(Script(2).isHoldingCarrot && Script(2).carrot.activeSelf);
        // The loose carrot now tests false, as a destroyed Unity object does.
        Assert.False(loose);
    }

    [Fact]
    public void PouchesFallToY7EveryThreeToSevenSecondsOnceStarted()
    {
        Load(2);
        // While nobody has readied, 10 s pass without a pouch appearing.
        Run("join", "join", "wait 10");
        Assert.Empty(Object.FindObjectsOfType<PowerUpGacha>());
        // 4.1 s starts the match and 2.9 s more is still short of the 3 s shortest wait, so no
        // pouch yet.
        Run("1 ready", "2 ready", "wait 4.1", "wait 2.9");
        Assert.Empty(Object.FindObjectsOfType<PowerUpGacha>());
        // After 5.2 s more, about 8.1 s since the start and past the 7 s longest wait, a pouch
        // exists at y 7 inside the checked x and z bands.
        Run("wait 5.2");
        var pouch = Find<PowerUpGacha>().transform.position;
        Assert.Equal(7, pouch.y, 3);
        Assert.InRange(pouch.x, 2.33f, 9.82f);
        Assert.InRange(pouch.z, -6.55f, 0.72f);
    }

    [Fact]
    public void TouchingAPouchGivesAPowerUpAndShowsItsIcon()
    {
        StartMatch();
        Run("wait 8");
        var pouch = Find<PowerUpGacha>();
        Walk(2, pouch.transform.position.x, pouch.transform.position.z);
        var held = Power(2).currentSuperPower;
        // The held power-up hangs under superPowerHandle, and its icon fills the player's slot.
        Assert.Same(Power(2).superPowerHandle, held.transform.parent);
        Assert.Same(held.GetComponent<BasePowerUp>().powerIcon, Power(2).superPowerIcon.sprite);
        Assert.False(pouch);
    }

    [Fact]
    public void AThrownBombExplodesOnAPlayerAndStunsEveryoneInItsRadius()
    {
        StartMatch();
        var bomb = Give(2, "Bomb");
        // Player 1 stands 2.3 units in front of player 2, who is at (3, 0) facing +z, so the
        // thrown bomb meets him.
        Walk(1, 3, 2.3f);
        Run("2 power", "wait 0.02");
        Assert.False(bomb);
        // The thrower is stunned too, so he also lies within the blast radius.
        Assert.False(CanMove(1) || CanMove(2));
        Assert.True(Script(1).stunEfect.isPlaying && Script(2).stunEfect.isPlaying);
        Assert.Equal("Empty", Power(2).superPowerIcon.sprite.name);
        Assert.Contains(Engine.objects, o => o.name == "Explosion");
    }

    [Fact]
    public void AHeldBombGoesOffFourSecondsAfterPickup()
    {
        StartMatch();
        var bomb = Give(2, "Bomb");
        // The bomb is still there at 3.9 s and gone by 4.1 s.
        Run("wait 3.9");
        Assert.True(bomb);
        Run("wait 0.2");
        Assert.False(bomb);
        Assert.False(CanMove(1) || CanMove(2));
    }

    [Fact]
    public void TheHammerStunsThePlayerInFrontOfItsHolder()
    {
        StartMatch();
        var hammer = Give(2, "Hammer").GetComponent<Hammer>();
        // Player 1 at (3, 3) stands straight ahead of player 2.
        Walk(1, 3, 3);
        Run("2 power", "wait 0.02");
        Assert.False(CanMove(1));
        Assert.True(CanMove(2));
        Assert.True(hammer.particle.isPlaying && hammer.textParticle.isPlaying);
        // The hit particle has been unparented before the hammer itself is gone 1 s later.
        Assert.Null(hammer.particle.transform.parent);
        Assert.Equal("Empty", Power(2).superPowerIcon.sprite.name);
        Run("wait 1");
        Assert.False(hammer);
        Run("wait 3");
        Assert.True(CanMove(1));
    }

    [Fact]
    public void ASpeedUpDoublesSpeedAndAnimationForThreeSeconds()
    {
        StartMatch();
        var controller = Player(2).GetComponent<SimpleControllerGameplay>();
        Give(2, "SpeedUp");
        Run("2 power", "2 move 0 -1", "wait 1", "2 move 0 0");
        // With the doubled speed of 10 and the stick at -z for 1 s, player 2 moves from z 0 to
        // about -10, checked to one decimal place.
        Assert.Equal(-10, Player(2).transform.position.z, 1);
        Assert.Equal(2, Power(2).animator.speed);
        // 3.1 s after use both the move speed and the animator speed are back to normal.
        Run("wait 2.1");
        Assert.Equal(5, controller.currentSpeed);
        Assert.Equal(1, Power(2).animator.speed);
    }

    [Fact]
    public void ASecondSpeedUpWhileBoostedDoesNothing()
    {
        StartMatch();
        Give(2, "SpeedUp");
        Run("2 power", "wait 1");
        Give(2, "SpeedUp");
        Run("2 power", "wait 0.02");
        // The second use, 1 s in, neither stacks to 20 nor restarts the timer: 2.1 s later, 3.1 s
        // after the first use, speed is back to 5.
        Assert.Equal(10, Player(2).GetComponent<SimpleControllerGameplay>().currentSpeed);
        Assert.Equal(2, Power(2).animator.speed);
        Run("wait 2.1");
        Assert.Equal(5, Player(2).GetComponent<SimpleControllerGameplay>().currentSpeed);
    }

    [Fact]
    public void AStunFreezesThePlayerAndDropsHisCarrotBehindHim()
    {
        StartMatch();
        Give(1, "Hammer");
        LooseCarrot(2, 9, 3);
        Walk(2, 9, 3);
        // This point is taken before the hit: 1.5 units behind player 2 along his facing, where
        // the dropped carrot is expected.
        var behind = Player(2).transform.position + Player(2).transform.forward * -1.5f;
        Run("1 power", "wait 0.02");
        Assert.False(CanMove(2) || Script(2).isHoldingCarrot);
        Assert.True(Script(2).stunEfect.isPlaying);
        // Single throws unless exactly one Carrot-tagged object exists, so a carrot that was both
        // held and dropped would fail here.
        var dropped = Engine.objects.Single(o => o.tag == "Carrot").transform.position;
        Assert.True((dropped - behind).magnitude < 0.01f);
        Run("wait 4");
        Assert.True(CanMove(2));
        Assert.False(Script(2).stunEfect.isPlaying);
    }

    [Fact]
    public void AtTimeOutPlayersFreezeRedWinsAndTheMenuOpensAfterThreeSeconds()
    {
        var manager = StartMatch();
        manager.basket1.score = 1;
        manager.timeRemaining = 1;
        // After time runs out with red ahead 1 to 0, a down press does not move the menu off
        // Restart.
        Run("wait 1.1", "1 down", "wait 0.02");
        Assert.False(CanMove(1) || CanMove(2));
        Assert.True(manager.redTeamWonUI.activeSelf && manager.GameOverUI.activeSelf);
        Assert.False(manager.Timer.activeSelf);
        Assert.Equal("Restart", EventSystem.current.currentSelectedGameObject.name);
        // 3 s later the same press reaches Main Menu, and a submit from player 2 loads scene 0.
        Run("wait 3", "1 down", "wait 0.02");
        Assert.Equal("Main Menu", EventSystem.current.currentSelectedGameObject.name);
        Run("2 submit", "wait 0.02");
        Assert.Equal(0, Engine.scene);
    }

    [Theory]
    [InlineData(0, 1, "BlueTeamWon")]
    [InlineData(2, 2, "Draw")]
    public void ALowerOrEqualBasket1ScoreShowsBlueOrDraw(int score1, int score2, string panel)
    {
        var manager = StartMatch();
        manager.basket1.score = score1;
        manager.basket2.score = score2;
        manager.timeRemaining = 0.5f;
        Run("wait 0.6");
        // Exactly one result panel is expected to be active: equal scores give Draw, and a lower
        // basket1 score gives BlueTeamWon.
        Assert.Equal(new[] { panel }, new[] { manager.redTeamWonUI, manager.blueTeamWonUI, manager.draw }.Where(p => p.activeSelf).Select(p => p.name));
    }

    [Fact]
    public void TheMenuSelectionStopsAtBothEndsAndRestartLoadsAFreshMatch()
    {
        var manager = StartMatch();
        manager.timeRemaining = 0.5f;
        // Up at index 0 stays at 0, and two downs stop at 1.
        Run("wait 3.6", "1 up", "wait 0.02");
        Assert.Equal(0, manager.currentIndex);
        Run("1 down", "2 down", "wait 0.02");
        Assert.Equal(1, manager.currentIndex);
        // Restart reloads scene 2 with a new GameManager whose clock is back at 120.
        Run("1 up", "wait 0.02", "1 submit", "wait 0.02");
        Assert.Equal(2, Engine.scene);
        Assert.NotSame(manager, Find<GameManager>());
        Assert.Equal(120, Find<GameManager>().timeRemaining);
    }

    [Fact]
    public void TheClockShowsMinutesAndSeconds()
    {
        Load(2);
        Find<GameManager>().timeRemaining = 125.7f;
        Run("wait 0.02");
        // 125.7 s, less at most one 0.02 s tick, is 2 min 5.68 s, shown as 02:05 with the fraction
        // dropped.
        Assert.Equal("02:05", Find<GameManager>().timerText.text);
    }

    [Fact]
    public void TheGachaDrawsByCumulativeRatesAndAHolderLeavesThePouch()
    {
        StartMatch();
        var prefab = Find<PowerUpsManager>().gachaPrefab;
        var drawn = new List<string>();
        for (int i = 0; i < 400; i++)
        {
            // The held power-up is cleared after each of the 400 draws, since a holder does not
            // take from a pouch.
            Object.Instantiate(prefab, Vector3.zero, Quaternion.identity).GetComponent<PowerUpGacha>().SpawnRandomPowerUp(Player(1));
            drawn.Add(Power(1).currentSuperPower.name);
            Power(1).currentSuperPower = null;
        }
        // The bands centre on 160, 120 and 120 of the 400 draws.
        Assert.InRange(drawn.Count(n => n == "Bomb"), 130, 190);
        Assert.InRange(drawn.Count(n => n == "Hammer"), 95, 145);
        Assert.InRange(drawn.Count(n => n == "SpeedUp"), 95, 145);

        var held = Give(1, "Hammer");
        // Player 1 already holds a Hammer when he walks onto this pouch, so the pouch stays and
        // his power-up is unchanged.
        var pouch = Object.Instantiate(prefab, new Vector3(9, 7, -3), Quaternion.identity);
        Walk(1, 9, -3);
        Assert.True(pouch);
        Assert.Same(held, Power(1).currentSuperPower);
    }

    [Fact]
    public void AUsedPowerUpEmptiesTheIconOfItsOwnersTeamAndSlot()
    {
        Load(2);
        var joining = Find<InputObjectController>();
        var icons = joining.superPowerIconsTeam1.Concat(joining.superPowerIconsTeam2).ToList();
        var full = new Sprite();
        icons.ForEach(i => i.sprite = full);
        joining.SetSuperPowerIcon(1, 0);
        joining.SetSuperPowerIcon(0, 1);
        // icons lists Team1's two slots, then Team2's; the two calls empty the middle pair and
        // leave the outer two full.
        Assert.Equal(new[] { full, joining.emptyIcon, joining.emptyIcon, full }, icons.Select(i => i.sprite));
    }

    [Fact]
    public void AnOccupiedHoleIsSkipped()
    {
        Load(2);
        var holes = Find<CarrotSpawnMechanic>().wholes;
        // With every hole marked Spawned, each still has one child 15 s later, so no carrot was
        // added.
        holes.ForEach(h => h.Spawned = true);
        Run("wait 15");
        Assert.All(holes, h => Assert.Equal(1, h.transform.childCount));
    }

    [Fact]
    public void PullDoesNothingOutOfReachOrWithACarrotAtTheRivalBasket()
    {
        var manager = StartMatch();
        // Far from any hole or basket, a pull changes nothing.
        Run("2 pull", "wait 0.02");
        Assert.False(Script(2).isHoldingCarrot);
        Assert.True(CanMove(2));

        manager.basket1.score = 1;
        LooseCarrot(1, 9, -3);
        Walk(1, 9, -3);
        Walk(1, 3, -6);
        // A blue player holding a carrot who pulls at the red basket leaves its score at 1.
        Run("1 pull", "wait 0.02");
        Assert.Equal(1, manager.basket1.score);
    }

    [Fact]
    public void TheTutorialWalksThroughItsNineStagesToTheMenu()
    {
        Load(1);
        var tutorial = Find<TutorialManager>();
        // Submit, then 3.1 s, stays in scene 1 and swaps the first panel for the second.
        Run("1 submit", "wait 3.1");
        Assert.Equal(1, Engine.scene);
        Assert.True(tutorial.tutorial2.activeSelf && !tutorial.tutorial1.activeSelf);
        Run("wait 0.5");
        Walk(1, 6, -3);
        Run("1 pull", "wait 0.6");
        Walk(1, 3, -6);
        Run("wait 3");
        // After one carrot is pulled and delivered, stage is 5 and the rival basket and score are
        // shown.
        Assert.Equal(5, tutorial.stage);
        Assert.True(tutorial.tutorial4.activeSelf && tutorial.enemyBasket.activeSelf && tutorial.manager.teamTwoScoreText.gameObject.activeSelf);
        Walk(1, 9, -6);
        Run("1 pull", "wait 0.6");
        Assert.True(tutorial.tutorial3.activeSelf);
        Walk(1, 3, -6);
        Assert.True(tutorial.tutorial5.activeSelf && tutorial.powerup.activeSelf);
        // Touching the tutorial's power-up hands it to the player and leaves him frozen.
        Walk(1, 6, -5);
        Assert.False(CanMove(1));
        Assert.Same(tutorial.powerup, Power(1).currentSuperPower);
        Run("wait 3.2");
        Assert.Equal(9, tutorial.stage);
        Assert.True(tutorial.tutorial7.activeSelf);
        // At stage 9 the done button is selected, and a submit returns to scene 0.
        Assert.Same(tutorial.done, EventSystem.current.currentSelectedGameObject);
        Run("1 submit", "wait 0.02");
        Assert.Equal(0, Engine.scene);
    }
}
