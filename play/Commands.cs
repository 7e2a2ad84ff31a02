using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using Object = UnityEngine.Object;

/// <summary>
/// The start: loads a scene, then takes the gamepads' commands from standard input, a line each,
/// and prints what the screen shows after each wait.
/// </summary>
public static class Commands
{
    public static List<PlayerInput> players = new List<PlayerInput>();

    public static void Main(string[] args)
    {
        Scenes.Register();
        Engine.Load(args.Length > 0 ? int.Parse(args[0]) : 2);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.Write(Run(line));
        }
    }

    /// <summary>
    /// join, P move X Z, P ready, P pull, P power, P up, P down, P submit, wait S.
    /// </summary>
    public static string Run(string line)
    {
        players.RemoveAll(player => player == null);
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 1 && words[0] == "join")
        {
            var manager = Object.FindObjectOfType<PlayerInputManager>();
            var joined = manager ? manager.JoinPlayer() : null;
            if (!joined)
            {
                return "nobody joins\n";
            }
            players.Add(joined);
            return $"player {players.Count} joined\n";
        }
        if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], out var seconds))
        {
            Engine.Run(seconds);
            return Screen();
        }
        var stick = new Vector2();
        if (words.Length < 2 || !int.TryParse(words[0], out var number) || number < 1 || number > players.Count
            || !players[number - 1].actionEvents.TryGetValue(char.ToUpper(words[1][0]) + words[1].Substring(1), out var handler)
            || words[1] == "move" && (words.Length != 4 || !float.TryParse(words[2], out stick.x) || !float.TryParse(words[3], out stick.y)))
        {
            return $"unknown command: {line}\n";
        }
        handler(new InputAction.CallbackContext { performed = words[1] != "move" || stick.x != 0 || stick.y != 0, value = stick });
        return "";
    }

    private static string Screen()
    {
        var screen = new StringBuilder($"scene {Engine.scene}\n");
        var shown = Engine.objects.Where(o => o.tag == "Panel" && o.activeInHierarchy).Select(o => $"{o.name} {o.GetComponent<TextMeshProUGUI>()?.text}".Trim());
        screen.AppendLine($"showing: {Join(shown)}");
        var selected = EventSystem.current ? EventSystem.current.currentSelectedGameObject : null;
        if (selected)
        {
            screen.AppendLine($"selected: {selected.name}");
        }
        var tutorial = Object.FindObjectOfType<TutorialManager>();
        if (tutorial)
        {
            screen.AppendLine($"tutorial stage {tutorial.stage}");
        }
        var joining = Object.FindObjectOfType<InputObjectController>();
        if (joining && joining.countdownText)
        {
            var doors = joining.doors.Select(d => Math.Round(Math.Atan2(d.transform.forward.x, d.transform.forward.z) * 180 / Math.PI));
            var countdown = joining.countdownText.triggers.Contains("Countdown") ? "countdown shown" : "no countdown";
            screen.AppendLine($"match {(joining.gameManager.isGameStarted ? "started" : "not started")}, {countdown}, doors turned {Join(doors)}");
        }
        for (int i = 0; i < players.Count; i++)
        {
            if (!players[i])
            {
                continue;
            }
            var script = players[i].GetComponent<PlayerScript>();
            var controller = players[i].GetComponent<SimpleControllerGameplay>();
            var power = players[i].GetComponent<SuperPowerController>();
            var colour = script.teamIndicators[0].startColor;
            screen.AppendLine($"player {i + 1}: {script.team} {(colour.Equals(Color.red) ? "red" : colour.Equals(Color.blue) ? "blue" : "grey")} at {script.transform.position}"
                + $", {(script.isReady ? "ready" : "not ready")}, {(script.isHoldingCarrot ? "holds a carrot" : "no carrot")}"
                + $", power-up {(power.currentSuperPower ? power.currentSuperPower.name : "none")}, icon {(power.superPowerIcon ? $"{power.superPowerIcon.gameObject.name} {power.superPowerIcon.sprite.name}" : "none")}"
                + $", speed {controller.currentSpeed}, {(controller.canMove ? "can move" : "frozen")}{(script.stunEfect.isPlaying ? ", stunned" : "")}, says \"{controller.statusText.text}\"");
        }
        screen.AppendLine($"holes with a carrot: {Join(Object.FindObjectsOfType<HoleMechanic>().Where(h => h.Spawned).Select(h => $"{h.gameObject.name} {h.transform.position}"))}");
        screen.AppendLine($"pouches: {Join(Object.FindObjectsOfType<PowerUpGacha>().Select(g => g.transform.position))}");
        screen.AppendLine($"power-ups lying: {Join(Object.FindObjectsOfType<BasePowerUp>().Where(p => p.transform.parent == null).Select(p => $"{p.gameObject.name} {p.transform.position}"))}");
        screen.AppendLine($"loose carrots: {Join(Engine.objects.Where(o => o.tag == "Carrot" && o.activeInHierarchy).Select(o => o.transform.position))}");
        return screen.ToString();
    }

    private static string Join<T>(IEnumerable<T> items) => items.Any() ? string.Join(", ", items) : "none";
}
