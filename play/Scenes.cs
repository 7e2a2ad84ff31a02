using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes in code, as Unity's scene files would set them out. Art is left blank;
/// everything stands at y 7, where the pouches land.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        SceneManager.builders[1] = Tutorial;
        SceneManager.builders[2] = Match;
    }

    private static void Match()
    {
        var manager = Manager(120);
        manager.teamOneScoreText = Text("Score1", null);
        manager.teamTwoScoreText = Text("Score2", null);
        manager.Score1 = manager.teamOneScoreText.gameObject;
        manager.Score2 = manager.teamTwoScoreText.gameObject;
        manager.Timer = manager.timerText.gameObject;
        manager.Bottom = Panel("Bottom", null, true);
        manager.GameOverUI = Panel("GameOverUI", null, false);
        manager.redTeamWonUI = Panel("RedTeamWon", null, false);
        manager.blueTeamWonUI = Panel("BlueTeamWon", null, false);
        manager.draw = Panel("Draw", null, false);
        manager.Buttons = new List<Button> { Button("Restart", manager.GameOverUI, manager.RestartGame), Button("Main Menu", manager.GameOverUI, manager.MainMenu) };

        var joining = Joining(manager);
        joining.team1SpawnPoint = Make("Team1Spawn", 3, 7, 0).transform;
        joining.team2SpawnPoint = Make("Team2Spawn", 9, 7, 0).transform;
        joining.doors = new List<DoorMovement> { Door(1, 3), Door(-1, 9) };
        joining.countdownText = Make("Countdown", 0, 0, 0).AddComponent<Animator>();
        joining.gameObject.AddComponent<PlayerInputManager>().playerPrefab = Engine.Prefab(MakePlayer());

        var spawner = Make("CarrotSpawnMechanic", 0, 0, 0).AddComponent<CarrotSpawnMechanic>();
        spawner.minSpawnRate = 2;
        spawner.maxSpawnRate = 6;
        spawner.carrot = Engine.Prefab(new GameObject("Carrot"));
        spawner.wholes = new List<HoleMechanic>();
        for (int i = 0; i < 6; i++)
        {
            spawner.wholes.Add(MakeHole($"Hole{i + 1}", 4.5f + i % 3 * 1.5f, -2 - i / 3 * 2, spawner.gameObject));
        }

        var pouch = Make("Pouch", 0, 0, 0);
        Box(pouch, true, 1, 1);
        var gacha = pouch.AddComponent<PowerUpGacha>();
        gacha.dropRates = new List<int> { 40, 70, 100 };
        gacha.dropTable = new List<GameObject> { Engine.Prefab(MakeBomb()), Engine.Prefab(MakeHammer()), Engine.Prefab(MakeSpeedUp()) };
        manager.powerUpManager = Make("PowerUpsManager", 0, 0, 0);
        manager.powerUpManager.AddComponent<PowerUpsManager>().gachaPrefab = Engine.Prefab(pouch);
        manager.powerUpManager.SetActive(false);
    }

    private static void Tutorial()
    {
        var tutorial = Make("TutorialManager", 0, 0, 0).AddComponent<TutorialManager>();
        tutorial.stage = 1;
        tutorial.manager = Manager(60);
        tutorial.teamScore = Panel("TeamScore", null, true);
        tutorial.manager.teamOneScoreText = Text("Score1", tutorial.teamScore);
        tutorial.manager.teamTwoScoreText = Text("Score2", tutorial.teamScore);
        tutorial.manager.teamTwoScoreText.gameObject.SetActive(false);
        tutorial.enemyBasket = tutorial.manager.basket2.gameObject;
        Make("Carrot", 0, 0, 0, Make("Carrots", 0, 1, 0, tutorial.enemyBasket)).SetActive(false);
        tutorial.enemyBasket.SetActive(false);
        tutorial.tutorial1 = Panel("Tutorial1", null, false);
        tutorial.tutorial2 = Panel("Tutorial2", null, false);
        tutorial.tutorial3 = Panel("Tutorial3", null, false);
        tutorial.tutorial4 = Panel("Tutorial4", null, false);
        tutorial.tutorial5 = Panel("Tutorial5", null, false);
        tutorial.tutorial6 = Panel("Tutorial6", null, false);
        tutorial.tutorial7 = Panel("Tutorial7", null, false);
        tutorial.done = Button("Done", tutorial.tutorial7, tutorial.manager.MainMenu).gameObject;

        var spawner = Make("CarrotSpawnMechanicTutorial", 0, 0, 0).AddComponent<CarrotSpawnMechanicTutorial>();
        spawner.whole = MakeHole("Hole", 6, -3, null);
        spawner.carrot = Engine.Prefab(new GameObject("Carrot"));
        tutorial.hole = spawner.whole.gameObject;
        tutorial.carrotSpawnMechanicTutorial = spawner;
        tutorial.powerup = MakeSpeedUp();
        tutorial.powerup.transform.position = new Vector3(6, 7, -5);
        tutorial.powerup.SetActive(false);

        var player = MakePlayer();
        player.transform.position = new Vector3(3, 7, 0);
        player.GetComponent<PlayerScript>().teamIndicators[0].startColor = Color.red;
        player.GetComponent<SuperPowerController>().superPowerIcon = Joining(tutorial.manager).superPowerIconsTeam1[0];
        player.GetComponent<PlayerInput>().actionEvents["Submit"] += tutorial.GoToMenu;
        Commands.players.Add(player.GetComponent<PlayerInput>());
    }

    /// <summary>
    /// The EventSystem, and the GameManager with its two baskets and its clock.
    /// </summary>
    private static GameManager Manager(float timeRemaining)
    {
        new GameObject("EventSystem").AddComponent<EventSystem>();
        var manager = Make("GameManager", 0, 0, 0).AddComponent<GameManager>();
        manager.timeRemaining = timeRemaining;
        manager.timerText = Text("Timer", null);
        manager.basket1 = MakeBasket("Basket1", BasketScript.TeamBasket.Team1, 3);
        manager.basket2 = MakeBasket("Basket2", BasketScript.TeamBasket.Team2, 9);
        return manager;
    }

    private static InputObjectController Joining(GameManager manager)
    {
        var joining = Make("InputObjectController", 0, 0, 0).AddComponent<InputObjectController>();
        joining.gameManager = manager;
        joining.emptyIcon = new Sprite { name = "Empty" };
        joining.superPowerIconsTeam1 = new List<Image> { Icon("RedIcon1", joining.emptyIcon), Icon("RedIcon2", joining.emptyIcon) };
        joining.superPowerIconsTeam2 = new List<Image> { Icon("BlueIcon1", joining.emptyIcon), Icon("BlueIcon2", joining.emptyIcon) };
        return joining;
    }

    /// <summary>
    /// The player: child 0 the model, then the held carrot, the power-up handle (far enough ahead
    /// that a held power-up never touches its holder), the team indicator, the stun effect and the
    /// status text. Each action calls the controller's method
    /// of the same name.
    /// </summary>
    private static GameObject MakePlayer()
    {
        var player = Make("Player", 0, 7, 0, null, "Player");
        Box(player, false, 1, 2);
        var model = Make("Model", 0, 0, 0, player).AddComponent<Animator>();
        var script = player.AddComponent<PlayerScript>();
        script.carrot = Make("HeldCarrot", 0, 1, 0, player);
        script.carrot.SetActive(false);
        var power = player.AddComponent<SuperPowerController>();
        power.superPowerHandle = Make("PowerUpHandle", 0, 0, 1.1f, player).transform;
        power.animator = model;
        script.teamIndicators = new List<ParticleSystem> { Particle("TeamIndicator", player) };
        script.stunEfect = Particle("StunEffect", player);
        script.dropPrefab = Engine.Prefab(Make("LooseCarrot", 0, 0, 0, null, "Carrot"));
        Box(script.dropPrefab, true, 0.5f, 0.5f);
        var controller = player.AddComponent<SimpleControllerGameplay>();
        controller.statusText = Make("StatusText", 0, 2, 0, player).AddComponent<TextMeshProUGUI>();
        var input = player.AddComponent<PlayerInput>();
        foreach (var action in new[] { "Move", "Ready", "Pull", "Power", "Up", "Down", "Submit" })
        {
            input.actionEvents[action] = (Action<InputAction.CallbackContext>)Delegate.CreateDelegate(typeof(Action<InputAction.CallbackContext>), controller, action);
        }
        return player;
    }

    private static T PowerUp<T>(string name) where T : BasePowerUp, new()
    {
        var made = Make(name, 0, 0, 0);
        Box(made, true, 0.5f, 0.5f);
        var powerUp = made.AddComponent<T>();
        powerUp.powerIcon = new Sprite { name = name };
        return powerUp;
    }

    private static GameObject MakeBomb()
    {
        var bomb = PowerUp<Bomb>("Bomb");
        bomb.gameObject.AddComponent<Rigidbody>();
        bomb.bombAnimator = bomb.gameObject.AddComponent<Animator>();
        bomb.explosionParticle = Engine.Prefab(Make("Explosion", 0, 0, 0));
        return bomb.gameObject;
    }

    /// <summary>
    /// The swing's box, startpoint plus or minus 2, lies in front of the holder, not on him.
    /// </summary>
    private static GameObject MakeHammer()
    {
        var hammer = PowerUp<Hammer>("Hammer");
        hammer.startpoint = Make("StartPoint", 0, 0, 2, hammer.gameObject).transform;
        hammer.hammerMesh = hammer.gameObject.AddComponent<Animator>();
        hammer.hammerMesh.events["hammer"] = nameof(Hammer.PlayAnimation);
        hammer.particle = Particle("Hit", hammer.gameObject);
        hammer.particle2 = Particle("Dust", hammer.gameObject);
        hammer.textParticle = Particle("Text", hammer.gameObject);
        return hammer.gameObject;
    }

    private static GameObject MakeSpeedUp()
    {
        var speedUp = PowerUp<SpeedUp>("SpeedUp");
        speedUp.gameObject.AddComponent<MeshRenderer>();
        speedUp.particle = Make("Trail", 0, 0, 0, speedUp.gameObject);
        speedUp.particle.SetActive(false);
        return speedUp.gameObject;
    }

    private static HoleMechanic MakeHole(string name, float x, float z, GameObject parent)
    {
        var hole = Make(name, x, 7, z, parent, "Hole");
        Box(hole, true, 1, 1).enabled = false;
        Make("Dirt", 0, 0, 0, hole).SetActive(false);
        return hole.AddComponent<HoleMechanic>();
    }

    private static BasketScript MakeBasket(string name, BasketScript.TeamBasket team, float x)
    {
        var basket = Make(name, x, 7, -6, null, "Basket");
        Box(basket, true, 2, 2);
        var script = basket.AddComponent<BasketScript>();
        script.teamBasket = team;
        return script;
    }

    private static DoorMovement Door(int dir, float x)
    {
        var door = Make("Door", x, 7, 1).AddComponent<DoorMovement>();
        door.dir = dir;
        return door;
    }

    private static Image Icon(string name, Sprite sprite)
    {
        var icon = Make(name, 0, 0, 0).AddComponent<Image>();
        icon.sprite = sprite;
        return icon;
    }

    private static Button Button(string name, GameObject parent, Action listener)
    {
        var button = Panel(name, parent, true).AddComponent<Button>();
        button.onClick.AddListener(listener);
        return button;
    }

    private static TextMeshProUGUI Text(string name, GameObject parent) => Panel(name, parent, true).AddComponent<TextMeshProUGUI>();

    private static ParticleSystem Particle(string name, GameObject parent) => Make(name, 0, 0, 0, parent).AddComponent<ParticleSystem>();

    /// <summary>
    /// Screen items are tagged Panel, so the printout can show those that are active.
    /// </summary>
    private static GameObject Panel(string name, GameObject parent, bool active)
    {
        var panel = Make(name, 0, 0, 0, parent, "Panel");
        panel.SetActive(active);
        return panel;
    }

    private static BoxCollider Box(GameObject owner, bool trigger, float width, float height)
    {
        var box = owner.AddComponent<BoxCollider>();
        box.size = new Vector3(width, height, width);
        box.isTrigger = trigger;
        return box;
    }

    private static GameObject Make(string name, float x, float y, float z, GameObject parent = null, string tag = "Untagged")
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.SetParent(parent ? parent.transform : null);
        made.transform.localPosition = new Vector3(x, y, z);
        return made;
    }
}
