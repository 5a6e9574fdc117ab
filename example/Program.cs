// Does the engine's part for the scripts in src/: builds the Canvas that ApplicationController
// reaches by child index, the four players and the controller, calls Start as Unity does, and turns
// lines on standard input into clicks, typing and slider moves, printing what is visible after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the whole UI tree under canvas, the four player objects and the controller, and maps each
/// clickable or moving component to the name Show prints and the action Run fires.
/// </summary>
public class Scene
{
    public readonly GameObject canvas = new GameObject("Canvas");
    public readonly GameObject[] players = new GameObject[4];
    public readonly ApplicationController controller;
    /// <summary>
    /// Keyed by the component itself. Every Button made through the Button helper gets an entry, so
    /// Run and Show index it without a check. A Slider gets one only when it was given an action.
    /// </summary>
    private readonly Dictionary<Component, (string Name, Action Fire)> handlers = new Dictionary<Component, (string Name, Action Fire)>();

    public Scene()
    {
        for (int i = 0; i < players.Length; i++)
        {
            players[i] = new GameObject("Player" + (i + 1));
            players[i].AddComponent<Player>();
        }
        ApplicationController c = new GameObject("ApplicationController").AddComponent<ApplicationController>();
        controller = c;
        c.canvas = canvas;
        c.players = players;

        // The order of these calls fixes every child index: Background 0, Menu 1, PlayerCount 2,
        // PlayerForm 3, Game 4, Settings 5, Title 6, Frame 7, Back 8, Credits 9. The paths given
        // to Run and At depend on it, so a node added anywhere but last shifts every path after
        // it.
        Node(canvas, "Background").AddComponent<Image>();
        GameObject menu = Node(canvas, "Menu");
        Button(menu, "NewGame", c.ButtonNewGame);
        Button(menu, "Settings", c.ButtonSettings);
        Button(menu, "Credits", c.ButtonCredits);
        Button(menu, "Quit", c.ButtonCloseApplication);

        // Every page but the menu starts inactive. Show lists none of its contents, and no button
        // on it can be clicked, until it is activated.
        GameObject count = Node(canvas, "PlayerCount", false);
        Slider(count, "Count", 1, 4, null);
        Button(count, "Confirm", c.ButtonConfirmQuantityPlayers);

        GameObject form = Node(canvas, "PlayerForm", false);
        Text(form, "Title", "");
        Node(form, "Name").AddComponent<InputField>();
        Button(form, "Necromancer", c.ButtonSelectNecromancer).AddComponent<Outline>();
        Button(form, "Ladino", c.ButtonSelectLadino).AddComponent<Outline>();
        Button(form, "Mago", c.ButtonSelectMago).AddComponent<Outline>();
        Button(form, "Guerreiro", c.ButtonSelectGuerreiro).AddComponent<Outline>();
        Text(Node(form, "Class"), "Text", "Nenhum");
        GameObject passive = Node(form, "Passive");
        Text(passive, "Label", "Passiva");
        Text(passive, "Text", "");
        Button(form, "Create", c.ButtonCreatePlayer);

        GameObject game = Node(canvas, "Game", false);
        for (int i = 0; i < 4; i++)
        {
            // Slots start inactive. Each holds its Card at child 0, so slot i's name text is at
            // 4/i/0/1/0.
            GameObject slot = Node(game, "Slot" + (i + 1), false);
            slot.AddComponent<Image>();
            Card(slot);
        }
        Button(game, "Roll", c.ButtonRollDice);
        GameObject turn = Node(game, "Turn");
        Card(Node(turn, "Current"));
        Text(Node(turn, "Die"), "Text", "");
        Text(Node(turn, "Hint"), "Text", "");
        GameObject targets = Node(turn, "Targets");
        for (int i = 0; i < 3; i++)
        {
            // A fresh copy per pass. Otherwise the lambda would capture the single loop variable
            // and, run after the loop, call ButtonSelectEnemy(3) from all three targets instead of
            // 0, 1 and 2.
            int slot = i;
            // The name is passed in because the lambda's own method name would not tell which
            // controller call and index it makes.
            GameObject target = Button(targets, "Target" + (i + 1), () => c.ButtonSelectEnemy(slot), "ButtonSelectEnemy(" + i + ")");
            target.AddComponent<Image>();
            Card(target);
        }
        Button(targets, "Confirm", c.ButtonConfirmSelectEnemy);
        Button(turn, "RightAnswer", c.ButtonSucess);
        Button(turn, "WrongAnswer", c.ButtonFail);
        Button(turn, "Continue", c.ButtonContinuePlaying);

        GameObject settings = Node(canvas, "Settings", false);
        // Passive is built before the class buttons, so it is Settings child 0; the three class
        // buttons follow at 1 to 3 and the Guerreiro slider at 4.
        Slider(settings, "Passive", 1, 4, c.AttSliderPassiva);
        Button(settings, "Necromancer", c.ButtonSettingsNecromancer).AddComponent<Outline>();
        Button(settings, "Ladino", c.ButtonSettingsLadino).AddComponent<Outline>();
        Button(settings, "Mago", c.ButtonSettingsMago).AddComponent<Outline>();
        ValueSlider(settings, "Guerreiro", 0, 50, c.AttSliderGuerreiro);
        Text(settings, "DamageLabel", "Dano");
        ValueSlider(settings, "Damage", 0, 50, c.AttSliderDamage);
        Text(settings, "HPLabel", "HP");
        ValueSlider(settings, "HP", 1, 200, c.AttSliderHP);
        Button(settings, "Save", c.ButtonSaveSettings);

        Node(canvas, "Title");
        Node(canvas, "Frame");
        Button(canvas, "Back", c.ButtonBack).SetActive(false);
        Text(canvas, "Credits", "Créditos").SetActive(false);

        // Start is looked up as a non-public instance method. If the controller had none,
        // GetMethod would return null and Invoke would throw. It runs only once the tree is
        // complete.
        typeof(ApplicationController).GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, null);
    }

    /// <summary>
    /// SetParent appends, so a node's index is the number of children its parent had before it. The
    /// active argument sets only the node's own flag.
    /// </summary>
    private static GameObject Node(GameObject parent, string name, bool active = true)
    {
        GameObject node = new GameObject(name);
        node.transform.SetParent(parent.transform);
        node.SetActive(active);
        return node;
    }

    private static GameObject Text(GameObject parent, string name, string text)
    {
        GameObject node = Node(parent, name);
        node.AddComponent<Text>().text = text;
        return node;
    }

    private GameObject Button(GameObject parent, string name, Action click, string handler = null)
    {
        GameObject node = Node(parent, name);
        handlers[node.AddComponent<Button>()] = (handler ?? click.Method.Name, click);
        return node;
    }

    /// <summary>
    /// Range and whole numbers are set before any value, so every later set value is clamped and
    /// rounded: set 5/8 150.6 stores 151, and set 5/8 500 stores 200.
    /// </summary>
    private GameObject Slider(GameObject parent, string name, float min, float max, Action move)
    {
        GameObject node = Node(parent, name);
        Slider slider = node.AddComponent<Slider>();
        slider.minValue = min;
        slider.maxValue = max;
        slider.wholeNumbers = true;
        if (move != null)
            handlers[slider] = (move.Method.Name, move);
        return node;
    }

    // A settings slider: 0 to 2 its own parts, 3 the Text of its value.
    private void ValueSlider(GameObject parent, string name, float min, float max, Action move)
    {
        GameObject slider = Slider(parent, name, min, max, move);
        Node(slider, "Background");
        Node(slider, "Fill Area");
        Node(slider, "Handle Slide Area");
        Text(slider, "Value", "");
    }

    // A player card: 0 portrait, 1 name, 2 HP bar with 0 its fill and 1 "current/max".
    private static void Card(GameObject parent)
    {
        GameObject card = Node(parent, "Card");
        Node(card, "Portrait").AddComponent<Image>();
        Text(Node(card, "Name"), "Text", "");
        GameObject bar = Node(card, "HP");
        Node(bar, "Fill").AddComponent<Image>();
        Text(bar, "Text", "");
    }

    /// <summary>
    /// Each step is a child index from the canvas, so 3/1 is the form's Name field and 8 the Back
    /// button. A step that is not a number or is out of range gives null instead of throwing, and
    /// Run then answers with its usage text.
    /// </summary>
    public Transform At(string path)
    {
        Transform node = canvas.transform;
        foreach (string step in path.Split('/'))
        {
            if (!int.TryParse(step, out int index) || index < 0 || index >= node.childCount)
                return null;
            node = node.GetChild(index);
        }
        return node;
    }

    // Runs one command; returns what it has to say, or null.
    public string Run(string line)
    {
        // Split into at most three parts, so a set value keeps its spaces: set 3/1 Ana Maria puts
        // Ana Maria into the field.
        string[] words = line.Trim().Split(' ', 3);
        Transform node = words.Length > 1 ? At(words[1]) : null;
        if (node != null && words[0] == "click")
        {
            Button button = node.GetComponent<Button>();
            // activeInHierarchy walks the parents, so a button on a hidden page counts as hidden
            // even though its own flag is on.
            if (button == null || !button.gameObject.activeInHierarchy || !button.interactable)
                return words[1] + " can't be clicked";
            handlers[button].Fire();
            return null;
        }
        if (node != null && words[0] == "set" && words.Length == 3)
        {
            InputField input = node.GetComponent<InputField>();
            Slider slider = node.GetComponent<Slider>();
            if (input != null)
            {
                input.text = words[2];
                return null;
            }
            // Invariant culture makes 2.5 parse the same in every locale. The value is clamped and
            // rounded before the action fires, so the action sees the stored value.
            if (slider != null && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
            {
                slider.value = value;
                if (handlers.TryGetValue(slider, out (string Name, Action Fire) handler))
                    handler.Fire();
                return null;
            }
        }
        // Reached for an unknown verb, a path that does not resolve, a set with no value, or a
        // value that neither an input field nor a slider takes.
        return "commands: click PATH, set PATH VALUE (PATH as 3/1)";
    }

    public string Show()
    {
        StringBuilder shown = new StringBuilder();
        Show(canvas.transform, "", shown);
        return shown.ToString();
    }

    /// <summary>
    /// Depth first, in child order. A child whose own flag is off is skipped along with its whole
    /// subtree, so only nodes reachable through active ones are listed. A line such as 5/4/3 Value
    /// text "10" holds the slash-joined index path, the name, then one part per component found.
    /// </summary>
    private void Show(Transform node, string path, StringBuilder shown)
    {
        for (int i = 0; i < node.childCount; i++)
        {
            Transform child = node.GetChild(i);
            if (!child.gameObject.activeSelf)
                continue;
            string childPath = path + i;
            shown.Append(childPath + " " + child.gameObject.name);
            if (child.GetComponent<Text>() is Text text)
                shown.Append(" text \"" + text.text + "\"");
            if (child.GetComponent<InputField>() is InputField input)
                shown.Append(" input \"" + input.text + "\"");
            if (child.GetComponent<Slider>() is Slider slider)
                shown.Append(" slider " + slider.value);
            if (child.GetComponent<Button>() is Button button)
                shown.Append(" button -> " + handlers[button].Name + (button.interactable ? "" : " (not interactable)"));
            if (child.GetComponent<Outline>() is Outline outline)
                shown.Append(" outline " + (outline.enabled ? "on" : "off"));
            if (child.GetComponent<Image>() is Image image)
                shown.Append(" image " + (image.sprite == null ? "none" : image.sprite.name) + " colour " + image.color + " fill " + image.fillAmount);
            shown.AppendLine();
            Show(child, childPath + "/", shown);
        }
    }
}

public static class Program
{
    /// <summary>
    /// The tree is printed once before any input. Blank lines are skipped with no echo or printout.
    /// Every other line is echoed after "&gt; ", followed by any message and then the full tree;
    /// JobTests.Start splits on this layout.
    /// </summary>
    public static void Main()
    {
        Scene scene = new Scene();
        Console.Write(scene.Show());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0)
                continue;
            Console.WriteLine("> " + line);
            string said = scene.Run(line);
            if (said != null)
                Console.WriteLine(said);
            Console.Write(scene.Show());
        }
    }
}
