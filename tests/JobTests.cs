/*
 * Checks ApplicationController through the example's Scene, issuing the same click and set
 * commands a user would type and reading back texts, visibility, colours, slider values and
 * controller fields by child-index path. Most tests build a Scene in this process. The two about
 * defaults and saved settings instead run the example program, each in a new temporary folder,
 * because PlayerPrefs reads its file from the working folder only on its first use in a process.
 * Game is the common setup for every in-game test, and Do fails a test as soon as any command is
 * refused.
 */
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each test drives ApplicationController through the scene that the example builds, with the
// example's own commands; no test saves settings in this process.
public class JobTests
{
    /// <summary>
    /// PlayerForm is canvas child 3, and its class buttons are its children 2 to 5.
    /// </summary>
    private const string Necromancer = "3/2", Ladino = "3/3", Mago = "3/4", Guerreiro = "3/5";
    /// <summary>
    /// Written in the r,g,b,a form Color32.ToString gives. The tests expect Marked on the current
    /// player's slot and on a chosen target, and Frozen on a frozen player's slot.
    /// </summary>
    private const string Marked = "168,255,0,255", Frozen = "203,255,255,255";

    /// <summary>
    /// Run gives null only when a command was carried out, so a usage or can't-be-clicked message
    /// fails the assertion.
    /// </summary>
    private static void Do(Scene scene, params string[] commands)
    {
        foreach (string command in commands)
            Assert.Null(scene.Run(command));
    }

    private static string Text(Scene scene, string path)
    {
        return scene.At(path).GetComponent<Text>().text;
    }

    private static bool Shown(Scene scene, string path)
    {
        return scene.At(path).gameObject.activeInHierarchy;
    }

    private static string Colour(Scene scene, string path)
    {
        return scene.At(path).GetComponent<Image>().color.ToString();
    }

    // Moves the settings sliders (unsaved), then creates one player for each name and class button.
    private static Scene Game(string[] settings, params (string Name, string Class)[] players)
    {
        Scene scene = new Scene();
        // 1/1 opens Settings and 8 leaves it without Save (5/9). Then 1/0 starts a new game, and
        // 2/0 and 2/1 set and confirm the count. Each player is named at 3/1, given a class and
        // created with 3/8.
        Do(scene, "click 1/1");
        Do(scene, settings);
        Do(scene, "click 8", "click 1/0", "set 2/0 " + players.Length, "click 2/1");
        foreach ((string name, string button) in players)
            Do(scene, "set 3/1 " + name, "click " + button, "click 3/8");
        return scene;
    }

    // Starts the program itself in a folder, one command a line; returns what it shows at start and
    // after each command.
    private static string[] Start(string folder, params string[] commands)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
        {
            WorkingDirectory = folder,
            RedirectStandardInput = true,
            RedirectStandardOutput = true
        };
        using Process program = Process.Start(start);
        // Closing standard input makes the program's ReadLine return null, so Main ends. All
        // output is read before WaitForExit so a full pipe cannot stall the program.
        program.StandardInput.Write(string.Join("\n", commands) + "\n");
        program.StandardInput.Close();
        string output = program.StandardOutput.ReadToEnd();
        program.WaitForExit();
        // Each echoed command begins a line with "> ". With the leading newline added, element 0
        // is the start printout and element k the output after the k-th command, so four commands
        // give five elements.
        return ("\n" + output).Split("\n> ");
    }

    [Fact]
    public void Start_LoadsTheDefaults_WhenNothingIsSaved()
    {
        // A fresh folder holds no PlayerPrefs.txt, so the expected values are the defaults: 10, 10
        // and 100 on the value sliders, and 2 as each caster's passive level.
        string folder = Directory.CreateTempSubdirectory().FullName;
        string[] shown = Start(folder, "click 1/1", "click 5/1", "click 5/2", "click 5/3");

        Assert.Contains("5/4/3 Value text \"10\"", shown[1]);
        Assert.Contains("5/6/3 Value text \"10\"", shown[1]);
        Assert.Contains("5/8/3 Value text \"100\"", shown[1]);
        for (int i = 2; i <= 4; i++)
            Assert.Contains("5/0 Passive slider 2\n", shown[i]);
    }

    [Fact]
    public void SaveSettings_StoresAllSix_AndANewStartReadsThemBack()
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        // Each caster gets a different level (Necromancer 4, Ladino 3, Mago 1) so a mix-up between
        // classes shows. 5/9 Save writes PlayerPrefs.txt into this folder, and the second start
        // reads it from there.
        string[] saved = Start(folder, "click 1/1", "set 5/8 150", "set 5/6 30", "set 5/4 20", "click 5/1", "set 5/0 4",
            "click 5/2", "set 5/0 3", "click 5/3", "set 5/0 1", "click 5/9");
        Assert.Contains("1 Menu", saved[^1]);
        Assert.DoesNotContain("5 Settings", saved[^1]);

        string[] read = Start(folder, "click 1/1", "click 5/1", "click 5/2", "click 5/3");
        Assert.Contains("5/8 HP slider 150", read[1]);
        Assert.Contains("5/6 Damage slider 30", read[1]);
        Assert.Contains("5/4 Guerreiro slider 20", read[1]);
        Assert.Contains("5/0 Passive slider 4\n", read[2]);
        Assert.Contains("5/0 Passive slider 3\n", read[3]);
        Assert.Contains("5/0 Passive slider 1\n", read[4]);
    }

    [Fact]
    public void Credits_ShowTheCreditsAndBack_AndBackReturnsToTheMenu()
    {
        Scene scene = new Scene();
        Do(scene, "click 1/2");
        Assert.True(Shown(scene, "9") && Shown(scene, "8"));
        Assert.False(Shown(scene, "1"));

        Do(scene, "click 8");
        Assert.True(Shown(scene, "1"));
        Assert.False(Shown(scene, "9") || Shown(scene, "8"));
    }

    [Fact]
    public void Settings_SlidersSetTheirValue_AndThePassiveSliderOnlyTheChosenClass()
    {
        Scene scene = new Scene();
        Do(scene, "click 1/1", "set 5/8 150", "set 5/6 30", "set 5/4 20");
        Assert.Equal(new[] { "150", "30", "20" }, new[] { Text(scene, "5/8/3"), Text(scene, "5/6/3"), Text(scene, "5/4/3") });

        // The 4 set before any class is chosen is not kept for Necromancer, which shows its
        // default 2. Necromancer's own 4 then survives a switch to Ladino and back.
        Do(scene, "set 5/0 4", "click 5/1");
        Assert.Equal(2, scene.At("5/0").GetComponent<Slider>().value);
        Do(scene, "set 5/0 4", "click 5/2");
        Assert.Equal(2, scene.At("5/0").GetComponent<Slider>().value);
        Do(scene, "click 5/1");
        Assert.Equal(4, scene.At("5/0").GetComponent<Slider>().value);

        // Leaving and coming back shows the values moved, with no class chosen.
        Do(scene, "click 8", "click 1/1");
        Assert.Equal(150, scene.At("5/8").GetComponent<Slider>().value);
        Assert.Equal(1, scene.At("5/0").GetComponent<Slider>().value);
        Assert.False(scene.At("5/1").GetComponent<Outline>().enabled);
    }

    [Fact]
    public void PlayerCount_OpensTheFormForPlayerOne_AndBackGoesOnePageAtATime()
    {
        Scene scene = new Scene();
        Do(scene, "click 1/0");
        Assert.True(Shown(scene, "2/0"));
        Assert.Equal(1, scene.At("2/0").GetComponent<Slider>().value);

        // A count of 3 is expected in controller.quantity, with the form opening titled for player
        // one.
        Do(scene, "set 2/0 3", "click 2/1");
        Assert.True(Shown(scene, "3"));
        Assert.Equal("Jogador 1", Text(scene, "3/0"));
        Assert.Equal(3, scene.controller.quantity);

        // Back from the form leads to the count page, and from there to the menu, which also hides
        // Back.
        Do(scene, "click 8");
        Assert.True(Shown(scene, "2") && !Shown(scene, "3"));
        Do(scene, "click 8");
        Assert.True(Shown(scene, "1") && !Shown(scene, "2") && !Shown(scene, "8"));
    }

    [Fact]
    public void PlayerForm_ShowsThePassiveOfEachLevel()
    {
        // For level L, each caster's text is expected to read L*25 percent and the Guerreiro's L*5
        // less damage. Level 3, for example, gives 75% de chance and 15 a menos de dano.
        for (int level = 1; level <= 4; level++)
        {
            Scene scene = new Scene();
            Do(scene, "click 1/1", "click 5/1", "set 5/0 " + level, "click 5/2", "set 5/0 " + level, "click 5/3", "set 5/0 " + level,
                "set 5/4 " + level * 5, "click 8", "click 1/0", "click 2/1");
            foreach (string button in new[] { Necromancer, Ladino, Mago })
            {
                Do(scene, "click " + button);
                Assert.Contains(" " + level * 25 + "% de chance", Text(scene, "3/7/1"));
            }
            Do(scene, "click " + Guerreiro);
            Assert.Contains(" " + level * 5 + " a menos de dano", Text(scene, "3/7/1"));
        }
    }

    [Fact]
    public void PlayerForm_CreatesEachPlayer_ThenShowsTheGame()
    {
        Scene scene = new Scene();
        // HP 50 is set without Save and still reaches the created players, whose HP text reads
        // 50/50.
        Do(scene, "click 1/1", "set 5/8 50", "click 8", "click 1/0", "set 2/0 2", "click 2/1", "set 3/1 Ana", "click " + Ladino);
        Assert.Equal("Ladino", Text(scene, "3/6/0"));
        Do(scene, "click 3/8");
        Assert.Equal("Jogador 2", Text(scene, "3/0"));
        Assert.Equal("", scene.At("3/1").GetComponent<InputField>().text);

        Do(scene, "set 3/1 Bruno", "click " + Guerreiro, "click 3/8");
        // Two players show slots 4/0 and 4/1 and the Roll button 4/4. Slot 4/2 stays hidden and
        // the form closes.
        Assert.True(Shown(scene, "4/0") && Shown(scene, "4/1") && Shown(scene, "4/4"));
        Assert.False(Shown(scene, "4/2") || Shown(scene, "3"));
        Assert.Equal("Ladino", scene.At("4/0/0/0").GetComponent<Image>().sprite.name);
        Assert.Equal("Guerreiro", scene.At("4/1/0/0").GetComponent<Image>().sprite.name);
        Assert.Equal("Bruno", Text(scene, "4/1/0/1/0"));
        Assert.Equal("50/50", Text(scene, "4/1/0/2/1"));
        Assert.Equal(Marked, Colour(scene, "4/0"));
        Assert.NotEqual(Marked, Colour(scene, "4/1"));
    }

    [Fact]
    public void PlayerForm_NeedsANameAndAClass_AndLocksAClassTaken()
    {
        Scene scene = new Scene();
        // Mago is chosen with no name, so Create is refused and the form stays on player one.
        Do(scene, "click 1/0", "set 2/0 2", "click 2/1", "click " + Mago, "click 3/8");
        Assert.Equal("Jogador 1", Text(scene, "3/0"));

        // After Back and a second confirm, a name alone is refused. The earlier Mago choice does
        // not carry over, and player one still has a null name.
        Do(scene, "click 8", "click 2/1", "set 3/1 Ana", "click 3/8");
        Assert.Equal("Jogador 1", Text(scene, "3/0"));
        Assert.Null(scene.players[0].GetComponent<Player>().playerName);

        Do(scene, "click " + Mago, "click 3/8");
        Assert.Equal("Jogador 2", Text(scene, "3/0"));
        // Mago, now taken by player one, is not interactable, and Run reports the click instead of
        // returning null.
        Assert.False(scene.At(Mago).GetComponent<Button>().interactable);
        Assert.NotNull(scene.Run("click " + Mago));
    }

    [Fact]
    public void RollDice_ShowsTheCurrentPlayerADieAHintAndTheAnswers()
    {
        Scene scene = Game(new string[0], ("Ana", Mago), ("Bruno", Ladino));
        // Roll, then Continue to pass to Bruno, then roll again, so the turn panel shows the
        // second player.
        Do(scene, "click 4/4", "click 4/5/6", "click 4/4");

        Assert.Equal("Bruno", Text(scene, "4/5/0/0/1/0"));
        Assert.Equal("Ladino", scene.At("4/5/0/0/0").GetComponent<Image>().sprite.name);
        Assert.Equal("100/100", Text(scene, "4/5/0/0/2/1"));
        Assert.InRange(int.Parse(Text(scene, "4/5/1/0")), 1, 4);
        Assert.Contains(Text(scene, "4/5/2/0"), new[] { "Dica Ruim", "Dica Mediana", "Dica Boa" });
        Assert.True(Shown(scene, "4/5/4") && Shown(scene, "4/5/5") && Shown(scene, "4/5/6"));
        Assert.False(Shown(scene, "4/5/3") || Shown(scene, "4/0") || Shown(scene, "4/4"));
    }

    [Fact]
    public void WrongAnswer_TakesTheDamage_LessTheGuerreirosReduction_DodgedByTheLadino_NeverBelowZero()
    {
        // HP 25, damage 30, Guerreiro reduction 10, Ladino level 4 (always dodges).
        Scene scene = Game(new[] { "set 5/8 25", "set 5/6 30", "set 5/4 10", "click 5/2", "set 5/0 4" },
            ("Ana", Guerreiro), ("Bruno", Ladino), ("Carla", Necromancer));
        Do(scene, "click 4/4", "click 4/5/5");
        Assert.Equal(1, scene.controller.turn);
        Do(scene, "click 4/4", "click 4/5/5", "click 4/4", "click 4/5/5");

        // Ana, the Guerreiro, takes 30 less her 10: 25 - 20 = 5, so 5/25 and a fill of 5/25 = 0.2.
        // Bruno, the Ladino, dodges and keeps 25/25. Carla takes 30 from 25 and stops at 0/25.
        Assert.Equal("5/25", Text(scene, "4/0/0/2/1"));
        Assert.Equal("25/25", Text(scene, "4/1/0/2/1"));
        Assert.Equal("0/25", Text(scene, "4/2/0/2/1"));
        Assert.Equal(0.2f, scene.At("4/0/0/2/0").GetComponent<Image>().fillAmount, 3);

        // The Guerreiro falls to 0; then the Ladino, left alone, dodges every time.
        for (int round = 0; round < 20; round++)
            Do(scene, "click 4/4", "click 4/5/5");
        Assert.Equal("0/25", Text(scene, "4/0/0/2/1"));
        Assert.Equal("25/25", Text(scene, "4/1/0/2/1"));
    }

    [Fact]
    public void RightAnswer_OffersTheOtherLivingPlayersToACaster_AndPassesTheTurnForOthers()
    {
        Scene scene = Game(new[] { "click 5/1", "set 5/0 4" }, ("Ana", Guerreiro), ("Bruno", Necromancer), ("Carla", Ladino));
        // A right answer from the Guerreiro only passes the turn and closes the turn panel.
        Do(scene, "click 4/4", "click 4/5/4");
        Assert.Equal(1, scene.controller.turn);
        Assert.Equal("100/100", Text(scene, "4/0/0/2/1"));
        Assert.False(Shown(scene, "4/5"));

        // Bruno, the level 4 Necromancer, is offered Ana and Carla in targets 1 and 2 with
        // Confirm. The third target and both answer buttons hide, and the turn waits for the
        // choice.
        Do(scene, "click 4/4", "click 4/5/4");
        Assert.True(Shown(scene, "4/5/3/0") && Shown(scene, "4/5/3/1") && Shown(scene, "4/5/3/3"));
        Assert.False(Shown(scene, "4/5/3/2") || Shown(scene, "4/5/4") || Shown(scene, "4/5/5"));
        Assert.Equal("Ana", Text(scene, "4/5/3/0/0/1/0"));
        Assert.Equal("Carla", Text(scene, "4/5/3/1/0/1/0"));
        Assert.Equal(1, scene.controller.turn);
    }

    [Fact]
    public void Target_NecromancerStealsTen_NotBelowZero_RaisingItsMaximum_AndTheDeadAreSkipped()
    {
        // HP 5, Necromancer level 4 (always acts).
        Scene scene = Game(new[] { "set 5/8 5", "click 5/1", "set 5/0 4" }, ("Ana", Necromancer), ("Bruno", Guerreiro), ("Carla", Ladino));
        // Confirm before choosing a target changes nothing: the targets stay up and Carla keeps 5.
        Do(scene, "click 4/4", "click 4/5/4", "click 4/5/3/3");
        Assert.True(Shown(scene, "4/5/3"));
        Assert.Equal(5, scene.players[2].GetComponent<Player>().currentHP);

        Do(scene, "click 4/5/3/1");
        Assert.Equal(Marked, Colour(scene, "4/5/3/1"));
        // Ana steals 10 from Carla, who has 5. Carla stops at 0/5 while Ana rises to 15/15, her
        // maximum raised with her HP; Bruno keeps 5/5.
        Do(scene, "click 4/5/3/3");
        Assert.Equal("15/15", Text(scene, "4/0/0/2/1"));
        Assert.Equal("5/5", Text(scene, "4/1/0/2/1"));
        Assert.Equal("0/5", Text(scene, "4/2/0/2/1"));
        Assert.Equal(1, scene.controller.turn);

        // Carla, at 0 HP, is passed over and the turn wraps to Ana.
        Do(scene, "click 4/4", "click 4/5/6");
        Assert.Equal(0, scene.controller.turn);
        Assert.Equal(Marked, Colour(scene, "4/0"));

        // Nor is she offered as a target.
        Do(scene, "click 4/4", "click 4/5/4");
        Assert.Equal("Bruno", Text(scene, "4/5/3/0/0/1/0"));
        Assert.False(Shown(scene, "4/5/3/1"));
    }

    [Fact]
    public void Target_MagoFreezesTheTarget_WhoLosesExactlyOneTurn()
    {
        Scene scene = Game(new[] { "click 5/3", "set 5/0 4" }, ("Ana", Mago), ("Bruno", Guerreiro), ("Carla", Ladino));
        Do(scene, "click 4/4", "click 4/5/4", "click 4/5/3/1", "click 4/5/3/3");
        Assert.Equal(1, scene.controller.turn);
        Assert.Equal(Frozen, Colour(scene, "4/2"));
        Assert.Equal(Marked, Colour(scene, "4/1"));

        // Bruno continues. Carla, frozen, is passed over, the turn wraps to Ana, and Carla's
        // freeze and colour are cleared.
        Do(scene, "click 4/4", "click 4/5/6");
        Assert.Equal(0, scene.controller.turn);
        Assert.False(scene.players[2].GetComponent<Player>().freeze);
        Assert.NotEqual(Frozen, Colour(scene, "4/2"));

        // Ana and Bruno continue, and this time Carla gets her turn with her HP untouched.
        Do(scene, "click 4/4", "click 4/5/6", "click 4/4", "click 4/5/6");
        Assert.Equal(2, scene.controller.turn);
        Assert.Equal("100/100", Text(scene, "4/2/0/2/1"));
    }

    [Fact]
    public void Continue_PassesTheTurnWithNoChange_WrappingAfterTheLast()
    {
        Scene scene = Game(new string[0], ("Ana", Necromancer), ("Bruno", Mago));
        // Continue changes no HP, moves the Marked colour to Bruno's slot and brings Roll back.
        Do(scene, "click 4/4", "click 4/5/6");
        Assert.Equal(1, scene.controller.turn);
        Assert.Equal(Marked, Colour(scene, "4/1"));
        Assert.NotEqual(Marked, Colour(scene, "4/0"));
        Assert.Equal("100/100", Text(scene, "4/0/0/2/1"));
        Assert.True(Shown(scene, "4/4") && !Shown(scene, "4/5"));

        Do(scene, "click 4/4", "click 4/5/6");
        Assert.Equal(0, scene.controller.turn);
    }

    [Fact]
    public void Back_FromTheGameOrTheSettings_ReturnsToTheMenu()
    {
        Scene scene = Game(new string[0], ("Ana", Necromancer));
        // Back from the game page returns to the menu and hides Back; the same is then checked
        // from Settings.
        Do(scene, "click 8");
        Assert.True(Shown(scene, "1"));
        Assert.False(Shown(scene, "4") || Shown(scene, "8"));

        Do(scene, "click 1/1", "click 8");
        Assert.True(Shown(scene, "1"));
        Assert.False(Shown(scene, "5") || Shown(scene, "8"));
    }
}
