/*
 * Runs a turn-based board game for several players on one screen. Each public method is a button
 * or slider handler that switches Canvas children on and off by index and changes shared fields.
 * The menu flow is ButtonNewGame, then ButtonConfirmQuantityPlayers, then ButtonCreatePlayer once
 * per player, which fills the players array and opens the board. A turn runs ButtonRollDice, then
 * ButtonSucess or ButtonFail, with ButtonSelectEnemy and ButtonConfirmSelectEnemy in between when
 * a class power fires; it ends with VerifyTurn, a seat recolor and AttStats. VerifySave loads the
 * six balance values from PlayerPrefs at Start, and ButtonSaveSettings writes them back.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Holds all menu and game state in one MonoBehaviour. It expects the canvas children in a fixed
/// order, and every handler finds its widgets by GetChild index, so reordering the hierarchy
/// changes what each handler touches.
/// </summary>
public class ApplicationController : MonoBehaviour
{
    /// <summary>
    /// Names the screen that is showing; ButtonBack switches on it to decide what to hide and what
    /// to reveal.
    /// </summary>
    public Pages page;

    /// <summary>
    /// Set once ButtonCreatePlayer matches an outlined class for the current player. It gates
    /// saving the name and moving on, and is cleared for each new player.
    /// </summary>
    public bool classSelected;

    public GameObject canvas;
    /// <summary>
    /// Holds the player count read from the quantity slider as a float. Loops compare int indices
    /// against it, so it is expected to be a whole number no larger than the four seats or the
    /// players array.
    /// </summary>
    public float quantity;
    /// <summary>
    /// 1-based number of the player being created. players[tempQuantity - 1] is the slot being
    /// filled, and the value passes quantity once every player is saved.
    /// </summary>
    public int tempQuantity;

    /// <summary>
    /// Player objects, each with a Player component, indexed the same way as board seats 0 to 3.
    /// </summary>
    public GameObject[] players;

    /// <summary>
    /// Index into players of whose turn it is; VerifyTurn advances it and wraps it at quantity.
    /// </summary>
    public int turn;
    /// <summary>
    /// Index into tempSelect of the chosen target, or -1 for none; AttStats resets it to -1 at the
    /// end of each turn.
    /// </summary>
    public int selected = -1;

    /// <summary>
    /// Living opponents offered as targets after a Necromancer or Mago power fires; target slot i
    /// shows tempSelect[i].
    /// </summary>
    public List<GameObject> tempSelect = new List<GameObject>();

    public enum Pages
    {
        main,
        credits,
        quantity,
        playerCreate,
        game,
        settings
    }

    /// <summary>
    /// Runs before any button can be pressed, so the balance fields are loaded before the settings
    /// screen or a game reads them.
    /// </summary>
    private void Start()
    {
        // Keeps this controller's object alive when another scene loads.
        DontDestroyOnLoad(this);
        VerifySave();
    }

    private void Update()
    {
    }

    /// <summary>
    /// Quits a built player; in the editor Application.Quit has no effect.
    /// </summary>
    public void ButtonCloseApplication()
    {
        Application.Quit();
    }
    /// <summary>
    /// Opens the settings page, panel 5, together with child 8, and hides child 9.
    /// </summary>
    public void ButtonSettings()
    {
        // Hides the main, quantity, creation and board panels so settings opens alone, whichever
        // page it was reached from.
        canvas.transform.GetChild(1).gameObject.SetActive(false);
        canvas.transform.GetChild(2).gameObject.SetActive(false);
        canvas.transform.GetChild(3).gameObject.SetActive(false);
        canvas.transform.GetChild(4).gameObject.SetActive(false);

        canvas.transform.GetChild(5).gameObject.SetActive(true);
        canvas.transform.GetChild(8).gameObject.SetActive(true);
        canvas.transform.GetChild(9).gameObject.SetActive(false);

        // Loads the sliders and their labels from the current fields, which hold the values loaded
        // by VerifySave or set earlier in this session.
        canvas.transform.GetChild(5).GetChild(4).GetComponent<Slider>().value = guerreiro;
        canvas.transform.GetChild(5).GetChild(6).GetComponent<Slider>().value = damage;
        canvas.transform.GetChild(5).GetChild(8).GetComponent<Slider>().value = HP;

        canvas.transform.GetChild(5).GetChild(4).GetChild(3).GetComponent<Text>().text = guerreiro.ToString();
        canvas.transform.GetChild(5).GetChild(6).GetChild(3).GetComponent<Text>().text = damage.ToString();
        canvas.transform.GetChild(5).GetChild(8).GetChild(3).GetComponent<Text>().text = HP.ToString();

        // All three class outlines are cleared before the shared passive slider is reset. So if
        // AttSliderPassiva runs on this change, it matches no class and overwrites none of necro,
        // ladino or mago.
        canvas.transform.GetChild(5).GetChild(1).GetComponent<Outline>().enabled = false;
        canvas.transform.GetChild(5).GetChild(2).GetComponent<Outline>().enabled = false;
        canvas.transform.GetChild(5).GetChild(3).GetComponent<Outline>().enabled = false;

        canvas.transform.GetChild(5).GetChild(0).GetComponent<Slider>().value = 1;

        page = Pages.settings;
    }
    /// <summary>
    /// Starts a new game on the quantity page, with the count slider and tempQuantity both reset to
    /// 1.
    /// </summary>
    public void ButtonNewGame()
    {
        page = Pages.quantity;

        canvas.transform.GetChild(1).gameObject.SetActive(false);

        canvas.transform.GetChild(2).gameObject.SetActive(true);
        canvas.transform.GetChild(8).gameObject.SetActive(true);

        // Resetting the slider to 1 means a new game never starts from the count chosen for the
        // previous one.
        canvas.transform.GetChild(2).GetChild(0).GetComponent<Slider>().value = 1;
        tempQuantity = 1;
    }
    /// <summary>
    /// Reads the chosen player count and opens the creation page for player 1. It clears the name,
    /// the class label and all outlines, and re-enables all four class buttons that an earlier game
    /// may have disabled.
    /// </summary>
    public void ButtonConfirmQuantityPlayers()
    {
        tempQuantity = 1;
        classSelected = false;
        // quantity is read only here, so later slider changes do not affect the game until this
        // runs again.
        quantity = canvas.transform.GetChild(2).GetChild(0).GetComponent<Slider>().value;

        canvas.transform.GetChild(2).gameObject.SetActive(false);

        canvas.transform.GetChild(3).gameObject.SetActive(true);
        canvas.transform.GetChild(3).GetChild(6).GetChild(0).GetComponent<Text>().text = "Nenhum";
        canvas.transform.GetChild(3).GetChild(2).GetComponent<Outline>().enabled = false;
        canvas.transform.GetChild(3).GetChild(3).GetComponent<Outline>().enabled = false;
        canvas.transform.GetChild(3).GetChild(4).GetComponent<Outline>().enabled = false;
        canvas.transform.GetChild(3).GetChild(5).GetComponent<Outline>().enabled = false;

        canvas.transform.GetChild(3).GetChild(0).GetComponent<Text>().text = "Jogador " + tempQuantity;
        canvas.transform.GetChild(3).GetChild(1).GetComponent<InputField>().text = string.Empty;

        canvas.transform.GetChild(3).GetChild(2).GetComponent<Button>().interactable = true;
        canvas.transform.GetChild(3).GetChild(3).GetComponent<Button>().interactable = true;
        canvas.transform.GetChild(3).GetChild(4).GetComponent<Button>().interactable = true;
        canvas.transform.GetChild(3).GetChild(5).GetComponent<Button>().interactable = true;

        page = Pages.playerCreate;
    }
    /// <summary>
    /// Opens the credits, child 9, with child 8, over a hidden main panel.
    /// </summary>
    public void ButtonCredits()
    {
        page = Pages.credits;
        canvas.transform.GetChild(1).gameObject.SetActive(false);
        canvas.transform.GetChild(8).gameObject.SetActive(true);
        canvas.transform.GetChild(9).gameObject.SetActive(true);
    }
    /// <summary>
    /// Steps back one screen according to page.
    /// </summary>
    public void ButtonBack()
    {
        switch (page)
        {
            // Credits back to main: child 8 and child 9 are hidden again.
            case Pages.credits:
                {
                    page = Pages.main;
                    canvas.transform.GetChild(1).gameObject.SetActive(true);
                    canvas.transform.GetChild(8).gameObject.SetActive(false);
                    canvas.transform.GetChild(9).gameObject.SetActive(false);
                    break;
                }
            case Pages.quantity:
                {
                    page = Pages.main;
                    canvas.transform.GetChild(1).gameObject.SetActive(true);
                    canvas.transform.GetChild(2).gameObject.SetActive(false);
                    canvas.transform.GetChild(8).gameObject.SetActive(false);
                    break;
                }
            // Player creation back to the count page. Players saved so far keep their data until
            // they are created again.
            case Pages.playerCreate:
                {
                    page = Pages.quantity;
                    canvas.transform.GetChild(2).gameObject.SetActive(true);
                    canvas.transform.GetChild(3).gameObject.SetActive(false);
                    break;
                }
            // Leaving the board shows the main panel. Players keep their state until the next
            // ButtonCreatePlayer run overwrites their class, name, HP and freeze.
            case Pages.game:
                {
                    canvas.transform.GetChild(1).gameObject.SetActive(true);
                    canvas.transform.GetChild(4).gameObject.SetActive(false);
                    canvas.transform.GetChild(8).gameObject.SetActive(false);
                    break;
                }
            // Hides every panel this class toggles and shows only the main one, whichever page
            // opened settings.
            case Pages.settings:
                {
                    canvas.transform.GetChild(1).gameObject.SetActive(true);
                    canvas.transform.GetChild(2).gameObject.SetActive(false);
                    canvas.transform.GetChild(3).gameObject.SetActive(false);
                    canvas.transform.GetChild(4).gameObject.SetActive(false);
                    canvas.transform.GetChild(5).gameObject.SetActive(false);
                    canvas.transform.GetChild(8).gameObject.SetActive(false);
                    canvas.transform.GetChild(9).gameObject.SetActive(false);
                    break;
                }
        }
    }


    /// <summary>
    /// Saves the current player only when the name field is non-empty and a class outline is on.
    /// Otherwise it does nothing, and the page stays as it is.
    /// </summary>
    public void ButtonCreatePlayer()
    {
        if (canvas.transform.GetChild(3).GetChild(1).GetComponent<InputField>().text.Length > 0)
        {
            // Outlines are tested in the order Necromancer, Ladino, Mago, Guerreiro, and the first
            // enabled one wins. Disabling that class button blocks the class for later players
            // until ButtonConfirmQuantityPlayers re-enables the buttons. ButtonConfirmSelectEnemy
            // later finds targets by class, which depends on this.
            if (canvas.transform.GetChild(3).GetChild(2).GetComponent<Outline>().isActiveAndEnabled)
            {
                canvas.transform.GetChild(3).GetChild(2).GetComponent<Button>().interactable = false;
                classSelected = true;
                players[tempQuantity - 1].GetComponent<Player>().classe = Player.Class.Necromancer;
            }
            else if (canvas.transform.GetChild(3).GetChild(3).GetComponent<Outline>().isActiveAndEnabled)
            {
                canvas.transform.GetChild(3).GetChild(3).GetComponent<Button>().interactable = false;
                classSelected = true;
                players[tempQuantity - 1].GetComponent<Player>().classe = Player.Class.Ladino;
            }
            else if (canvas.transform.GetChild(3).GetChild(4).GetComponent<Outline>().isActiveAndEnabled)
            {
                canvas.transform.GetChild(3).GetChild(4).GetComponent<Button>().interactable = false;
                classSelected = true;
                players[tempQuantity - 1].GetComponent<Player>().classe = Player.Class.Mago;
            }
            else if (canvas.transform.GetChild(3).GetChild(5).GetComponent<Outline>().isActiveAndEnabled)
            {
                canvas.transform.GetChild(3).GetChild(5).GetComponent<Button>().interactable = false;
                classSelected = true;
                players[tempQuantity - 1].GetComponent<Player>().classe = Player.Class.Guerreiro;
            }
            // Stays false when no class outline is on, so the name stays in the field and the
            // player is not counted.
            if (classSelected)
            {
                players[tempQuantity - 1].GetComponent<Player>().playerName = canvas.transform.GetChild(3).GetChild(1).GetComponent<InputField>().text;

                // HP starts at 100 here. Once the last player is saved, every player's HP is
                // overwritten with the HP setting.
                players[tempQuantity - 1].GetComponent<Player>().currentHP = 100;
                players[tempQuantity - 1].GetComponent<Player>().HP = 100;

                // Example with quantity 3: after the third player, tempQuantity becomes 4, 4 <= 3
                // fails, and the board opens. Before that, the page resets for the next player.
                tempQuantity++;
                if (tempQuantity <= quantity)
                {
                    // Resets the page for the next player; class buttons keep their state, so
                    // classes already taken stay unavailable.
                    canvas.transform.GetChild(3).GetChild(0).GetComponent<Text>().text = "Jogador " + tempQuantity;
                    canvas.transform.GetChild(3).GetChild(1).GetComponent<InputField>().text = string.Empty;
                    canvas.transform.GetChild(3).GetChild(6).GetChild(0).GetComponent<Text>().text = "Nenhum";
                    canvas.transform.GetChild(3).GetChild(2).GetComponent<Outline>().enabled = false;
                    canvas.transform.GetChild(3).GetChild(3).GetComponent<Outline>().enabled = false;
                    canvas.transform.GetChild(3).GetChild(4).GetComponent<Outline>().enabled = false;
                    canvas.transform.GetChild(3).GetChild(5).GetComponent<Outline>().enabled = false;
                    classSelected = false;
                }
                else
                {
                    canvas.transform.GetChild(3).gameObject.SetActive(false);

                    // Switches from the creation page to the board, panel 4.
                    canvas.transform.GetChild(4).gameObject.SetActive(true);
                    // All four seats are hidden first so that seats left over from a larger earlier
                    // game are not shown.
                    for (int i = 0; i < 4; i++)
                    {
                        canvas.transform.GetChild(4).GetChild(i).gameObject.SetActive(false);
                    }
                    // Fills seats 0 to quantity - 1. The portrait is loaded with Resources.Load
                    // using the class enum name, so each class needs a Sprite resource with
                    // exactly that name, or the image gets null.
                    for (int i = 0; i < quantity; i++)
                    {
                        canvas.transform.GetChild(4).GetChild(i).gameObject.SetActive(true);

                        canvas.transform.GetChild(4).GetChild(i).GetChild(0).GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>(players[i].GetComponent<Player>().classe.ToString());
                        canvas.transform.GetChild(4).GetChild(i).GetChild(0).GetChild(1).GetChild(0).GetComponent<Text>().text = players[i].GetComponent<Player>().playerName;

                        // Every player starts unfrozen, with currentHP equal to HP, both taken
                        // from the HP setting.
                        players[i].GetComponent<Player>().freeze = false;
                        players[i].GetComponent<Player>().currentHP = HP;
                        players[i].GetComponent<Player>().HP = HP;
                    }

                    // Board child 4 is shown between turns and hidden by ButtonRollDice.
                    canvas.transform.GetChild(4).GetChild(4).gameObject.SetActive(true);

                    // Desliga as informações do turno
                    canvas.transform.GetChild(4).GetChild(5).GetChild(0).gameObject.SetActive(false);
                    canvas.transform.GetChild(4).GetChild(5).GetChild(1).gameObject.SetActive(false);
                    canvas.transform.GetChild(4).GetChild(5).GetChild(2).gameObject.SetActive(false);
                    canvas.transform.GetChild(4).GetChild(5).GetChild(3).gameObject.SetActive(false);
                    canvas.transform.GetChild(4).GetChild(5).GetChild(4).gameObject.SetActive(false);
                    canvas.transform.GetChild(4).GetChild(5).GetChild(5).gameObject.SetActive(false);
                    canvas.transform.GetChild(4).GetChild(5).GetChild(6).gameObject.SetActive(false);

                    // The game starts with player 0. This recolor loop is the one every handler
                    // runs after VerifyTurn: a frozen seat gets the frozen tint and other seats
                    // the plain color. The seat at turn gets the highlight unless that player is
                    // frozen.
                    page = Pages.game;
                    turn = 0;
                    for (int i = 0; i < quantity; i++)
                    {
                        canvas.transform.GetChild(4).GetChild(i).gameObject.SetActive(true);

                        if (!players[i].GetComponent<Player>().freeze)
                        {
                            canvas.transform.GetChild(4).GetChild(i).GetComponent<Image>().color = new Color32(0, 0, 0, 255);
                        }
                        else
                        {
                            canvas.transform.GetChild(4).GetChild(i).GetComponent<Image>().color = new Color32(203, 255, 255, 255);
                        }

                        if (i == turn && !players[turn].GetComponent<Player>().freeze)
                            canvas.transform.GetChild(4).GetChild(i).GetComponent<Image>().color = new Color32(168, 255, 0, 255);
                    }

                    // Draws each seat's HP bar and also resets selected.
                    AttStats();
                }
            }
        }
    }

    /// <summary>
    /// Marks Necromancer as the pending class for ButtonCreatePlayer by outlining only its button,
    /// then shows its chance. A necro setting n from 1 to 4 maps to n * 25 percent. This matches
    /// ButtonSucess, which succeeds when Random.Range(1, 5), an int from 1 to 4, is at most n. With
    /// the default 2, that is 2 of 4 rolls, 50 percent. Values outside 1 to 4 show 0.
    /// </summary>
    public void ButtonSelectNecromancer()
    {
        canvas.transform.GetChild(3).GetChild(6).GetChild(0).GetComponent<Text>().text = "Necromancer";
        canvas.transform.GetChild(3).GetChild(2).GetComponent<Outline>().enabled = true;
        canvas.transform.GetChild(3).GetChild(3).GetComponent<Outline>().enabled = false;
        canvas.transform.GetChild(3).GetChild(4).GetComponent<Outline>().enabled = false;
        canvas.transform.GetChild(3).GetChild(5).GetComponent<Outline>().enabled = false;

        int necroChance = 0;

        if (necro == 1)
        {
            necroChance = 25;
        }
        else if (necro == 2)
        {
            necroChance = 50;
        }
        else if (necro == 3)
        {
            necroChance = 75;
        }
        else if (necro == 4)
        {
            necroChance = 100;
        }

        canvas.transform.GetChild(3).GetChild(7).GetChild(1).GetComponent<Text>().text = "Caso acerte a pergunte você terá " + necroChance + "% de chance para roubar vida de outro jogador.";
    }
    /// <summary>
    /// Same outline swap for Ladino. Its chance is the share of ButtonFail rolls that avoid all
    /// damage, ladino * 25 percent by the same mapping.
    /// </summary>
    public void ButtonSelectLadino()
    {
        canvas.transform.GetChild(3).GetChild(6).GetChild(0).GetComponent<Text>().text = "Ladino";
        canvas.transform.GetChild(3).GetChild(2).GetComponent<Outline>().enabled = false;
        canvas.transform.GetChild(3).GetChild(3).GetComponent<Outline>().enabled = true;
        canvas.transform.GetChild(3).GetChild(4).GetComponent<Outline>().enabled = false;
        canvas.transform.GetChild(3).GetChild(5).GetComponent<Outline>().enabled = false;

        int ladinoChance = 0;

        if (ladino == 1)
        {
            ladinoChance = 25;
        }
        else if (ladino == 2)
        {
            ladinoChance = 50;
        }
        else if (ladino == 3)
        {
            ladinoChance = 75;
        }
        else if (ladino == 4)
        {
            ladinoChance = 100;
        }

        canvas.transform.GetChild(3).GetChild(7).GetChild(1).GetComponent<Text>().text = "Caso erre a pergunte você terá " + ladinoChance + "% de chance de não perder vida.";
    }
    /// <summary>
    /// Same for Mago; its chance is the odds in ButtonSucess that the freeze fires.
    /// </summary>
    public void ButtonSelectMago()
    {
        canvas.transform.GetChild(3).GetChild(6).GetChild(0).GetComponent<Text>().text = "Mago";
        canvas.transform.GetChild(3).GetChild(2).GetComponent<Outline>().enabled = false;
        canvas.transform.GetChild(3).GetChild(3).GetComponent<Outline>().enabled = false;
        canvas.transform.GetChild(3).GetChild(4).GetComponent<Outline>().enabled = true;
        canvas.transform.GetChild(3).GetChild(5).GetComponent<Outline>().enabled = false;

        int magoChance = 0;

        if (mago == 1)
        {
            magoChance = 25;
        }
        else if (mago == 2)
        {
            magoChance = 50;
        }
        else if (mago == 3)
        {
            magoChance = 75;
        }
        else if (mago == 4)
        {
            magoChance = 100;
        }

        canvas.transform.GetChild(3).GetChild(7).GetChild(1).GetComponent<Text>().text = "Caso acerte a pergunte você terá " + magoChance + "% de chance para congelar outro jogador por 1 turno.";
    }
    /// <summary>
    /// Guerreiro has no roll; its text shows the flat reduction ButtonFail subtracts from the
    /// damage setting.
    /// </summary>
    public void ButtonSelectGuerreiro()
    {
        canvas.transform.GetChild(3).GetChild(6).GetChild(0).GetComponent<Text>().text = "Guerreiro";
        canvas.transform.GetChild(3).GetChild(2).GetComponent<Outline>().enabled = false;
        canvas.transform.GetChild(3).GetChild(3).GetComponent<Outline>().enabled = false;
        canvas.transform.GetChild(3).GetChild(4).GetComponent<Outline>().enabled = false;
        canvas.transform.GetChild(3).GetChild(5).GetComponent<Outline>().enabled = true;

        canvas.transform.GetChild(3).GetChild(7).GetChild(1).GetComponent<Text>().text = "Caso erre a pergunte você receberá " + guerreiro + " a menos de dano.";
    }

    /// <summary>
    /// Slider handlers for the settings page: each copies the slider value to its label and into
    /// its field. The slider must hold a whole number, because the float is printed and then parsed
    /// as an int: 15f prints as "15" and parses to 15. Nothing reaches PlayerPrefs until
    /// ButtonSaveSettings.
    /// </summary>
    public void AttSliderGuerreiro()
    {
        canvas.transform.GetChild(5).GetChild(4).GetChild(3).GetComponent<Text>().text = canvas.transform.GetChild(5).GetChild(4).GetComponent<Slider>().value.ToString();
        guerreiro = int.Parse(canvas.transform.GetChild(5).GetChild(4).GetComponent<Slider>().value.ToString());
    }
    public void AttSliderHP()
    {
        canvas.transform.GetChild(5).GetChild(8).GetChild(3).GetComponent<Text>().text = canvas.transform.GetChild(5).GetChild(8).GetComponent<Slider>().value.ToString();
        HP = int.Parse(canvas.transform.GetChild(5).GetChild(8).GetComponent<Slider>().value.ToString());
    }
    public void AttSliderDamage()
    {
        canvas.transform.GetChild(5).GetChild(6).GetChild(3).GetComponent<Text>().text = canvas.transform.GetChild(5).GetChild(6).GetComponent<Slider>().value.ToString();
        damage = int.Parse(canvas.transform.GetChild(5).GetChild(6).GetComponent<Slider>().value.ToString());
    }
    /// <summary>
    /// Three classes share one passive slider, and the class whose outline is on receives the
    /// value. With no outline on, nothing changes, which lets ButtonSettings reset the slider to 1
    /// without altering a class.
    /// </summary>
    public void AttSliderPassiva()
    {

        if (canvas.transform.GetChild(5).GetChild(1).GetComponent<Outline>().enabled == true)
        {
            necro = int.Parse(canvas.transform.GetChild(5).GetChild(0).GetComponent<Slider>().value.ToString());
        }
        else if (canvas.transform.GetChild(5).GetChild(2).GetComponent<Outline>().enabled == true)
        {
            ladino = int.Parse(canvas.transform.GetChild(5).GetChild(0).GetComponent<Slider>().value.ToString());
        }
        else if (canvas.transform.GetChild(5).GetChild(3).GetComponent<Outline>().enabled == true)
        {
            mago = int.Parse(canvas.transform.GetChild(5).GetChild(0).GetComponent<Slider>().value.ToString());
        }
    }
    /// <summary>
    /// Choosing a class on the settings page outlines it and moves the shared slider to that
    /// class's stored value, so one class's value is not carried over to another.
    /// </summary>
    public void ButtonSettingsNecromancer()
    {
        canvas.transform.GetChild(5).GetChild(1).GetComponent<Outline>().enabled = true;
        canvas.transform.GetChild(5).GetChild(2).GetComponent<Outline>().enabled = false;
        canvas.transform.GetChild(5).GetChild(3).GetComponent<Outline>().enabled = false;

        canvas.transform.GetChild(5).GetChild(0).GetComponent<Slider>().value = necro;
    }
    public void ButtonSettingsLadino()
    {
        canvas.transform.GetChild(5).GetChild(1).GetComponent<Outline>().enabled = false;
        canvas.transform.GetChild(5).GetChild(2).GetComponent<Outline>().enabled = true;
        canvas.transform.GetChild(5).GetChild(3).GetComponent<Outline>().enabled = false;

        canvas.transform.GetChild(5).GetChild(0).GetComponent<Slider>().value = ladino;
    }
    public void ButtonSettingsMago()
    {
        canvas.transform.GetChild(5).GetChild(1).GetComponent<Outline>().enabled = false;
        canvas.transform.GetChild(5).GetChild(2).GetComponent<Outline>().enabled = false;
        canvas.transform.GetChild(5).GetChild(3).GetComponent<Outline>().enabled = true;

        canvas.transform.GetChild(5).GetChild(0).GetComponent<Slider>().value = mago;
    }


    /// <summary>
    /// Starts a turn. It hides the seats and the between-turns control, then opens the turn panel
    /// with the current player's card, a die result and a hint grade. The target list, panel child
    /// 3, stays hidden until a power fires.
    /// </summary>
    public void ButtonRollDice()
    {
        canvas.transform.GetChild(4).GetChild(5).GetChild(0).gameObject.SetActive(true);
        canvas.transform.GetChild(4).GetChild(5).GetChild(1).gameObject.SetActive(true);
        canvas.transform.GetChild(4).GetChild(5).GetChild(2).gameObject.SetActive(true);
        canvas.transform.GetChild(4).GetChild(5).GetChild(3).gameObject.SetActive(false);
        canvas.transform.GetChild(4).GetChild(5).GetChild(4).gameObject.SetActive(true);
        canvas.transform.GetChild(4).GetChild(5).GetChild(5).gameObject.SetActive(true);
        canvas.transform.GetChild(4).GetChild(5).GetChild(6).gameObject.SetActive(true);

        canvas.transform.GetChild(4).GetChild(0).gameObject.SetActive(false);
        canvas.transform.GetChild(4).GetChild(1).gameObject.SetActive(false);
        canvas.transform.GetChild(4).GetChild(2).gameObject.SetActive(false);
        canvas.transform.GetChild(4).GetChild(3).gameObject.SetActive(false);
        canvas.transform.GetChild(4).GetChild(4).gameObject.SetActive(false);
        canvas.transform.GetChild(4).GetChild(5).gameObject.SetActive(true);

        // The card shows the player at turn, whom VerifyTurn normally leaves on someone alive and
        // not frozen.
        canvas.transform.GetChild(4).GetChild(5).GetChild(0).GetChild(0).GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>(players[turn].GetComponent<Player>().classe.ToString());
        canvas.transform.GetChild(4).GetChild(5).GetChild(0).GetChild(0).GetChild(1).GetChild(0).GetComponent<Text>().text = players[turn].GetComponent<Player>().playerName;
        // The HP bar fill is currentHP / HP as a float; without the cast, integer 45 / 100 would
        // be 0. Example: 45 of 100 gives a fill of 0.45 and the label "45/100".
        canvas.transform.GetChild(4).GetChild(5).GetChild(0).GetChild(0).GetChild(2).GetChild(0).GetComponent<Image>().fillAmount = (float)players[turn].GetComponent<Player>().currentHP / players[turn].GetComponent<Player>().HP;
        canvas.transform.GetChild(4).GetChild(5).GetChild(0).GetChild(0).GetChild(2).GetChild(1).GetComponent<Text>().text = players[turn].GetComponent<Player>().currentHP.ToString() + "/" + players[turn].GetComponent<Player>().HP.ToString();
        // Random.Range with ints excludes its upper bound, so the die shows 1 to 4.
        canvas.transform.GetChild(4).GetChild(5).GetChild(1).GetChild(0).GetComponent<Text>().text = Random.Range(1, 5).ToString();

        // r is 1, 2 or 3, picking one of three hint grades with equal odds.
        int r = Random.Range(1, 3 + 1);
        switch (r)
        {
            case 1:
                {
                    canvas.transform.GetChild(4).GetChild(5).GetChild(2).GetChild(0).GetComponent<Text>().text = "Dica Ruim";
                    break;
                }
            case 2:
                {
                    canvas.transform.GetChild(4).GetChild(5).GetChild(2).GetChild(0).GetComponent<Text>().text = "Dica Mediana";
                    break;
                }
            case 3:
                {
                    canvas.transform.GetChild(4).GetChild(5).GetChild(2).GetChild(0).GetComponent<Text>().text = "Dica Boa";
                    break;
                }
        }
    }
    /// <summary>
    /// Handles a correct answer. Necromancer and Mago roll for their power, and every other class
    /// just passes the turn. When a power fires and there is a living opponent, the target list
    /// opens and the turn stays put until ButtonConfirmSelectEnemy.
    /// </summary>
    public void ButtonSucess()
    {
        if (players[turn].GetComponent<Player>().classe == Player.Class.Necromancer)
        {
            Debug.Log("Passou AQui");
            Debug.Log(players[turn].GetComponent<Player>().classe);
            // Succeeds on necro of the four rolls 1 to 4; with necro 3, the rolls 1, 2 and 3
            // succeed, 75 percent.
            if (Random.Range(1, 5) <= necro)
            {
                // Targets are rebuilt from scratch: every player other than the current one with
                // HP above 0, in seat order. So target slot i need not match seat i.
                tempSelect.Clear();
                for (int i = 0; i < quantity; i++)
                {
                    if (i != turn)
                    {
                        if (players[i].GetComponent<Player>().currentHP > 0)
                            tempSelect.Add(players[i]);
                    }
                }

                // All three target slots are hidden first, then one is shown per target. With four
                // players there are at most three opponents, so three slots cover them.
                for (int i = 0; i < 3; i++)
                {
                    canvas.transform.GetChild(4).GetChild(5).GetChild(3).GetChild(i).gameObject.SetActive(false);
                }

                // Swaps the turn panel's die, hint and answer controls for the target list.
                if (tempSelect.Count > 0)
                {
                    canvas.transform.GetChild(4).GetChild(5).GetChild(1).gameObject.SetActive(false);
                    canvas.transform.GetChild(4).GetChild(5).GetChild(2).gameObject.SetActive(false);
                    canvas.transform.GetChild(4).GetChild(5).GetChild(3).gameObject.SetActive(true);
                    canvas.transform.GetChild(4).GetChild(5).GetChild(4).gameObject.SetActive(false);
                    canvas.transform.GetChild(4).GetChild(5).GetChild(5).gameObject.SetActive(false);
                    canvas.transform.GetChild(4).GetChild(5).GetChild(6).gameObject.SetActive(false);

                    for (int i = 0; i < tempSelect.Count; i++)
                    {
                        // Slot i is filled from tempSelect[i] like a seat card. It starts in the
                        // plain color, the unselected state ButtonSelectEnemy returns slots to.
                        canvas.transform.GetChild(4).GetChild(5).GetChild(3).GetChild(i).gameObject.SetActive(true);
                        canvas.transform.GetChild(4).GetChild(5).GetChild(3).GetChild(i).GetComponent<Image>().color = new Color32(0, 0, 0, 255);
                        canvas.transform.GetChild(4).GetChild(5).GetChild(3).GetChild(i).GetChild(0).GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>(tempSelect[i].GetComponent<Player>().classe.ToString());
                        canvas.transform.GetChild(4).GetChild(5).GetChild(3).GetChild(i).GetChild(0).GetChild(1).GetChild(0).GetComponent<Text>().text = tempSelect[i].GetComponent<Player>().playerName;
                        canvas.transform.GetChild(4).GetChild(5).GetChild(3).GetChild(i).GetChild(0).GetChild(2).GetChild(0).GetComponent<Image>().fillAmount = (float)tempSelect[i].GetComponent<Player>().currentHP / tempSelect[i].GetComponent<Player>().HP;
                        canvas.transform.GetChild(4).GetChild(5).GetChild(3).GetChild(i).GetChild(0).GetChild(2).GetChild(1).GetComponent<Text>().text = tempSelect[i].GetComponent<Player>().currentHP.ToString() + "/" + tempSelect[i].GetComponent<Player>().HP.ToString();
                    }
                }
                else
                {
                    // No living opponent: the drain is skipped and the turn passes the same way as
                    // after a failed roll.
                    VerifyTurn();

                    for (int i = 0; i < quantity; i++)
                    {
                        canvas.transform.GetChild(4).GetChild(i).gameObject.SetActive(true);

                        if (!players[i].GetComponent<Player>().freeze)
                        {
                            canvas.transform.GetChild(4).GetChild(i).GetComponent<Image>().color = new Color32(0, 0, 0, 255);
                        }
                        else
                        {
                            canvas.transform.GetChild(4).GetChild(i).GetComponent<Image>().color = new Color32(203, 255, 255, 255);
                        }

                        if (i == turn && !players[turn].GetComponent<Player>().freeze)
                        {
                            canvas.transform.GetChild(4).GetChild(i).GetComponent<Image>().color = new Color32(168, 255, 0, 255);
                        }
                    }

                    // Restores the between-turns control and closes the turn panel so the next
                    // player can roll.
                    canvas.transform.GetChild(4).GetChild(4).gameObject.SetActive(true);

                    canvas.transform.GetChild(4).GetChild(5).gameObject.SetActive(false);

                    AttStats();
                }

            }
            else
            {
                // Failed power roll: the turn simply passes.
                VerifyTurn();

                for (int i = 0; i < quantity; i++)
                {
                    canvas.transform.GetChild(4).GetChild(i).gameObject.SetActive(true);

                    if (!players[i].GetComponent<Player>().freeze)
                    {
                        canvas.transform.GetChild(4).GetChild(i).GetComponent<Image>().color = new Color32(0, 0, 0, 255);
                    }
                    else
                    {
                        canvas.transform.GetChild(4).GetChild(i).GetComponent<Image>().color = new Color32(203, 255, 255, 255);
                    }

                    if (i == turn && !players[turn].GetComponent<Player>().freeze)
                    {
                        canvas.transform.GetChild(4).GetChild(i).GetComponent<Image>().color = new Color32(168, 255, 0, 255);
                    }
                }

                canvas.transform.GetChild(4).GetChild(4).gameObject.SetActive(true);

                canvas.transform.GetChild(4).GetChild(5).gameObject.SetActive(false);

                AttStats();
            }
        }
        else if (players[turn].GetComponent<Player>().classe == Player.Class.Mago)
        {
            // Same roll as the Necromancer, using mago.
            if (Random.Range(1, 5) <= mago)
            {
                tempSelect.Clear();
                for (int i = 0; i < quantity; i++)
                {
                    if (i != turn)
                    {
                        if (players[i].GetComponent<Player>().currentHP > 0)
                            tempSelect.Add(players[i]);
                    }
                }

                for (int i = 0; i < 3; i++)
                {
                    canvas.transform.GetChild(4).GetChild(5).GetChild(3).GetChild(i).gameObject.SetActive(false);
                }

                if (tempSelect.Count > 0)
                {
                    canvas.transform.GetChild(4).GetChild(5).GetChild(1).gameObject.SetActive(false);
                    canvas.transform.GetChild(4).GetChild(5).GetChild(2).gameObject.SetActive(false);
                    canvas.transform.GetChild(4).GetChild(5).GetChild(3).gameObject.SetActive(true);
                    canvas.transform.GetChild(4).GetChild(5).GetChild(4).gameObject.SetActive(false);
                    canvas.transform.GetChild(4).GetChild(5).GetChild(5).gameObject.SetActive(false);
                    canvas.transform.GetChild(4).GetChild(5).GetChild(6).gameObject.SetActive(false);

                    for (int i = 0; i < tempSelect.Count; i++)
                    {
                        canvas.transform.GetChild(4).GetChild(5).GetChild(3).GetChild(i).gameObject.SetActive(true);
                        canvas.transform.GetChild(4).GetChild(5).GetChild(3).GetChild(i).GetComponent<Image>().color = new Color32(0, 0, 0, 255);
                        canvas.transform.GetChild(4).GetChild(5).GetChild(3).GetChild(i).GetChild(0).GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>(tempSelect[i].GetComponent<Player>().classe.ToString());
                        canvas.transform.GetChild(4).GetChild(5).GetChild(3).GetChild(i).GetChild(0).GetChild(1).GetChild(0).GetComponent<Text>().text = tempSelect[i].GetComponent<Player>().playerName;
                        canvas.transform.GetChild(4).GetChild(5).GetChild(3).GetChild(i).GetChild(0).GetChild(2).GetChild(0).GetComponent<Image>().fillAmount = (float)tempSelect[i].GetComponent<Player>().currentHP / tempSelect[i].GetComponent<Player>().HP;
                        canvas.transform.GetChild(4).GetChild(5).GetChild(3).GetChild(i).GetChild(0).GetChild(2).GetChild(1).GetComponent<Text>().text = tempSelect[i].GetComponent<Player>().currentHP.ToString() + "/" + tempSelect[i].GetComponent<Player>().HP.ToString();
                    }
                }
                else
                {
                    // With no living target the freeze is skipped and the turn passes.
                    ButtonContinuePlaying();
                }
            }
            else
            {
                // Failed Mago roll: the turn passes with no freeze.
                VerifyTurn();

                for (int i = 0; i < quantity; i++)
                {
                    canvas.transform.GetChild(4).GetChild(i).gameObject.SetActive(true);

                    if (!players[i].GetComponent<Player>().freeze)
                    {
                        canvas.transform.GetChild(4).GetChild(i).GetComponent<Image>().color = new Color32(0, 0, 0, 255);
                    }
                    else
                    {
                        canvas.transform.GetChild(4).GetChild(i).GetComponent<Image>().color = new Color32(203, 255, 255, 255);
                    }

                    if (i == turn && !players[turn].GetComponent<Player>().freeze)
                    {
                        canvas.transform.GetChild(4).GetChild(i).GetComponent<Image>().color = new Color32(168, 255, 0, 255);
                    }
                }

                canvas.transform.GetChild(4).GetChild(4).gameObject.SetActive(true);

                canvas.transform.GetChild(4).GetChild(5).gameObject.SetActive(false);

                AttStats();
            }
        }
        else
        {
            // Classes without a success power end their turn here.
            VerifyTurn();

            for (int i = 0; i < quantity; i++)
            {
                canvas.transform.GetChild(4).GetChild(i).gameObject.SetActive(true);

                if (!players[i].GetComponent<Player>().freeze)
                {
                    canvas.transform.GetChild(4).GetChild(i).GetComponent<Image>().color = new Color32(0, 0, 0, 255);
                }
                else
                {
                    canvas.transform.GetChild(4).GetChild(i).GetComponent<Image>().color = new Color32(203, 255, 255, 255);
                }

                if (i == turn && !players[turn].GetComponent<Player>().freeze)
                {
                    canvas.transform.GetChild(4).GetChild(i).GetComponent<Image>().color = new Color32(168, 255, 0, 255);
                }
            }

            canvas.transform.GetChild(4).GetChild(4).gameObject.SetActive(true);

            canvas.transform.GetChild(4).GetChild(5).gameObject.SetActive(false);

            AttStats();
        }
    }

    /// <summary>
    /// Called with the index of a target slot. It resets the color of every shown slot, then
    /// highlights slot i. Slot i shows tempSelect[i], so i is the index ButtonConfirmSelectEnemy
    /// uses.
    /// </summary>
    public void ButtonSelectEnemy(int i)
    {
        for (int j = 0; j < tempSelect.Count; j++)
        {
            canvas.transform.GetChild(4).GetChild(5).GetChild(3).GetChild(j).GetComponent<Image>().color = new Color32(0, 0, 0, 255);
        }

        canvas.transform.GetChild(4).GetChild(5).GetChild(3).GetChild(i).GetComponent<Image>().color = new Color32(168, 255, 0, 255);

        selected = i;
    }

    /// <summary>
    /// Applies the chosen target's effect and ends the turn. It does nothing while selected is -1,
    /// so confirming before picking a target has no effect. The target is found by comparing its
    /// class with every player's class, which hits one player while classes are unique in the game.
    /// </summary>
    public void ButtonConfirmSelectEnemy()
    {
        if (selected > -1 && players[turn].GetComponent<Player>().classe == Player.Class.Necromancer)
        {
            for (int i = 0; i < quantity; i++)
            {
                if (tempSelect[selected].GetComponent<Player>().classe == players[i].GetComponent<Player>().classe)
                {

                    // Drains 10 HP and stops at 0. Example: a target with 6 HP drops to 0, while
                    // the Necromancer still gains the full 10.
                    players[i].GetComponent<Player>().currentHP -= 10;
                    if (players[i].GetComponent<Player>().currentHP < 0)
                        players[i].GetComponent<Player>().currentHP = 0;
                }
            }

            // The heal can lift the Necromancer above its maximum, and HP then grows to match, so
            // the bar stays full: 95 + 10 = 105 makes HP 105.
            players[turn].GetComponent<Player>().currentHP += 10;
            if (players[turn].GetComponent<Player>().currentHP > players[turn].GetComponent<Player>().HP)
                players[turn].GetComponent<Player>().HP = players[turn].GetComponent<Player>().currentHP;

            for (int j = 0; j < quantity; j++)
            {
                canvas.transform.GetChild(4).GetChild(j).gameObject.SetActive(true);
            }

            // Seats are shown again and the turn panel is closed before VerifyTurn and the recolor
            // run.
            canvas.transform.GetChild(4).GetChild(4).gameObject.SetActive(true);

            canvas.transform.GetChild(4).GetChild(5).gameObject.SetActive(false);

            VerifyTurn();
            for (int i = 0; i < quantity; i++)
            {
                canvas.transform.GetChild(4).GetChild(i).gameObject.SetActive(true);

                if (!players[i].GetComponent<Player>().freeze)
                {
                    canvas.transform.GetChild(4).GetChild(i).GetComponent<Image>().color = new Color32(0, 0, 0, 255);
                }
                else
                {
                    canvas.transform.GetChild(4).GetChild(i).GetComponent<Image>().color = new Color32(203, 255, 255, 255);
                }

                if (i == turn && !players[turn].GetComponent<Player>().freeze)
                {
                    canvas.transform.GetChild(4).GetChild(i).GetComponent<Image>().color = new Color32(168, 255, 0, 255);
                }
            }

            AttStats();
        }
        else if (selected > -1 && players[turn].GetComponent<Player>().classe == Player.Class.Mago)
        {
            // Freezes the target before VerifyTurn runs. If the target is next in order, it is
            // skipped at once and unfrozen; otherwise it keeps the frozen tint until its turn
            // comes and is skipped then. Example with three players: player 0 freezes player 1,
            // VerifyTurn moves to 1, finds it frozen, clears it and lands on 2.
            for (int i = 0; i < quantity; i++)
            {
                if (tempSelect[selected].GetComponent<Player>().classe == players[i].GetComponent<Player>().classe)
                {
                    players[i].GetComponent<Player>().freeze = true;
                }
            }


            for (int j = 0; j < quantity; j++)
            {
                canvas.transform.GetChild(4).GetChild(j).gameObject.SetActive(true);
            }

            canvas.transform.GetChild(4).GetChild(4).gameObject.SetActive(true);

            canvas.transform.GetChild(4).GetChild(5).gameObject.SetActive(false);

            VerifyTurn();
            for (int i = 0; i < quantity; i++)
            {
                canvas.transform.GetChild(4).GetChild(i).gameObject.SetActive(true);

                if (!players[i].GetComponent<Player>().freeze)
                {
                    canvas.transform.GetChild(4).GetChild(i).GetComponent<Image>().color = new Color32(0, 0, 0, 255);
                }
                else
                {
                    canvas.transform.GetChild(4).GetChild(i).GetComponent<Image>().color = new Color32(203, 255, 255, 255);
                }

                if (i == turn && !players[turn].GetComponent<Player>().freeze)
                {
                    canvas.transform.GetChild(4).GetChild(i).GetComponent<Image>().color = new Color32(168, 255, 0, 255);
                }
            }

            AttStats();
        }
    }

    /// <summary>
    /// Moves turn to the next player who is alive and not frozen, wrapping at quantity. Each
    /// skipped player has its freeze cleared and its seat set to the plain color, so a freeze costs
    /// exactly one turn. The check is written out four times, so at most four players in a row are
    /// skipped.
    /// </summary>
    public void VerifyTurn()
    {
        // Example with quantity 3 and turn 2: turn becomes 3 and wraps to 0. If player 0 is dead,
        // turn becomes 1, and if player 1 is alive, the remaining checks leave it there.
        turn++;
        if (turn == quantity)
            turn = 0;

        // A dead player stays dead and is skipped every round, but a frozen one is thawed here as
        // it is skipped.
        if (players[turn].GetComponent<Player>().currentHP <= 0 || players[turn].GetComponent<Player>().freeze)
        {
            players[turn].GetComponent<Player>().freeze = false;
            canvas.transform.GetChild(4).GetChild(turn).GetComponent<Image>().color = new Color32(0, 0, 0, 255);
            turn++;
        }

        if (turn == quantity)
            turn = 0;

        if (players[turn].GetComponent<Player>().currentHP <= 0 || players[turn].GetComponent<Player>().freeze)
        {
            players[turn].GetComponent<Player>().freeze = false;
            canvas.transform.GetChild(4).GetChild(turn).GetComponent<Image>().color = new Color32(0, 0, 0, 255);
            turn++;
        }

        if (turn == quantity)
            turn = 0;

        if (players[turn].GetComponent<Player>().currentHP <= 0 || players[turn].GetComponent<Player>().freeze)
        {
            players[turn].GetComponent<Player>().freeze = false;
            canvas.transform.GetChild(4).GetChild(turn).GetComponent<Image>().color = new Color32(0, 0, 0, 255);
            turn++;
        }

        if (turn == quantity)
            turn = 0;

        if (players[turn].GetComponent<Player>().currentHP <= 0 || players[turn].GetComponent<Player>().freeze)
        {
            players[turn].GetComponent<Player>().freeze = false;
            canvas.transform.GetChild(4).GetChild(turn).GetComponent<Image>().color = new Color32(0, 0, 0, 255);
            turn++;
        }

        if (turn == quantity)
            turn = 0;
    }

    /// <summary>
    /// Handles a wrong answer: the current player takes the damage setting, reduced according to
    /// class, then the turn passes.
    /// </summary>
    public void ButtonFail()
    {
        if (players[turn].GetComponent<Player>().classe == Player.Class.Guerreiro)
        {
            // The Guerreiro takes damage minus its reduction, never less than 0, so a reduction
            // above the damage heals nothing. With the defaults, 10 - 10 = 0. HP never goes below 0.
            players[turn].GetComponent<Player>().currentHP -= System.Math.Max(damage - guerreiro, 0);
            if (players[turn].GetComponent<Player>().currentHP < 0)
                players[turn].GetComponent<Player>().currentHP = 0;

        }
        else if (players[turn].GetComponent<Player>().classe == Player.Class.Ladino)
        {
            // Ladino avoids all damage on ladino of the four rolls 1 to 4, 50 percent by default.
            // On a miss it takes full damage, clamped at 0.
            if (Random.Range(1, 5) <= ladino)
            {
                Debug.Log("Sucesso em esquivar bb");
            }
            else
            {
                players[turn].GetComponent<Player>().currentHP -= damage;
                if (players[turn].GetComponent<Player>().currentHP < 0)
                    players[turn].GetComponent<Player>().currentHP = 0;
            }
        }
        else
        {
            // Necromancer and Mago take full damage. Example: damage 10 on 4 HP leaves 0, not -6,
            // and a player at 0 is skipped by VerifyTurn from then on.
            players[turn].GetComponent<Player>().currentHP -= damage;
            if (players[turn].GetComponent<Player>().currentHP < 0)
                players[turn].GetComponent<Player>().currentHP = 0;
        }

        // Damage is applied before VerifyTurn, so a player it brings to 0 already counts as dead
        // when the skip checks run.
        VerifyTurn();

        for (int i = 0; i < quantity; i++)
        {
            canvas.transform.GetChild(4).GetChild(i).gameObject.SetActive(true);

            if (!players[i].GetComponent<Player>().freeze)
            {
                canvas.transform.GetChild(4).GetChild(i).GetComponent<Image>().color = new Color32(0, 0, 0, 255);
            }
            else
            {
                canvas.transform.GetChild(4).GetChild(i).GetComponent<Image>().color = new Color32(203, 255, 255, 255);
            }

            if (i == turn && !players[turn].GetComponent<Player>().freeze)
            {
                canvas.transform.GetChild(4).GetChild(i).GetComponent<Image>().color = new Color32(168, 255, 0, 255);
            }
        }

        canvas.transform.GetChild(4).GetChild(4).gameObject.SetActive(true);

        canvas.transform.GetChild(4).GetChild(5).gameObject.SetActive(false);

        AttStats();
    }

    /// <summary>
    /// Passes the turn with no effect and redraws the board. The Mago path in ButtonSucess calls it
    /// when there is no target.
    /// </summary>
    public void ButtonContinuePlaying()
    {
        VerifyTurn();

        for (int i = 0; i < quantity; i++)
        {
            canvas.transform.GetChild(4).GetChild(i).gameObject.SetActive(true);

            if (!players[i].GetComponent<Player>().freeze)
            {
                canvas.transform.GetChild(4).GetChild(i).GetComponent<Image>().color = new Color32(0, 0, 0, 255);
            }
            else
            {
                canvas.transform.GetChild(4).GetChild(i).GetComponent<Image>().color = new Color32(203, 255, 255, 255);
            }

            if (i == turn && !players[turn].GetComponent<Player>().freeze)
            {
                canvas.transform.GetChild(4).GetChild(i).GetComponent<Image>().color = new Color32(168, 255, 0, 255);
            }
        }

        canvas.transform.GetChild(4).GetChild(4).gameObject.SetActive(true);

        canvas.transform.GetChild(4).GetChild(5).gameObject.SetActive(false);

        AttStats();
    }

    /// <summary>
    /// Redraws each seat's HP bar and label from currentHP / HP and clears selected. Every path
    /// that ends a turn goes through this call.
    /// </summary>
    public void AttStats()
    {
        for (int i = 0; i < quantity; i++)
        {
            // Only the first quantity seats are updated; seats hidden at game start keep their old
            // values.
            canvas.transform.GetChild(4).GetChild(i).GetChild(0).GetChild(2).GetChild(0).GetComponent<Image>().fillAmount = (float)players[i].GetComponent<Player>().currentHP / players[i].GetComponent<Player>().HP;
            canvas.transform.GetChild(4).GetChild(i).GetChild(0).GetChild(2).GetChild(1).GetComponent<Text>().text = players[i].GetComponent<Player>().currentHP.ToString() + "/" + players[i].GetComponent<Player>().HP.ToString();
        }

        // Resetting selected here ends any target choice, so an index from an earlier turn cannot
        // reach ButtonConfirmSelectEnemy.
        selected = -1;
    }

    /// <summary>
    /// Balance settings: starting HP, damage per wrong answer, the Necromancer, Mago and Ladino
    /// power levels read as n * 25 percent, and the Guerreiro's damage reduction. VerifySave loads
    /// them and ButtonSaveSettings stores them.
    /// </summary>
    private int HP;
    private int damage;
    private int necro;
    private int mago;
    private int ladino;
    private int guerreiro;

    /// <summary>
    /// Writes the six settings to PlayerPrefs and flushes them with Save, then returns to the main
    /// panel. Slider edits stay in the fields even without this call, but only saved values survive
    /// a restart.
    /// </summary>
    public void ButtonSaveSettings()
    {
        // These key strings must match the ones VerifySave reads; renaming a key here alone makes
        // that setting load its default.
        PlayerPrefs.SetInt("HP", HP);
        PlayerPrefs.SetInt("Damage", damage);
        PlayerPrefs.SetInt("Necro", necro);
        PlayerPrefs.SetInt("Ladino", ladino);
        PlayerPrefs.SetInt("Mago", mago);
        PlayerPrefs.SetInt("Guerreiro", guerreiro);
        PlayerPrefs.Save();

        canvas.transform.GetChild(5).gameObject.SetActive(false);
        canvas.transform.GetChild(1).gameObject.SetActive(true);
    }
    /// <summary>
    /// Loads each setting from PlayerPrefs, or a default when its key is missing: HP 100, damage
    /// 10, Guerreiro 10, and 2, which means 50 percent, for each of necro, ladino and mago.
    /// </summary>
    public void VerifySave()
    {
        if (PlayerPrefs.HasKey("HP"))
            HP = PlayerPrefs.GetInt("HP");
        else
            HP = 100;

        if (PlayerPrefs.HasKey("Damage"))
            damage = PlayerPrefs.GetInt("Damage");
        else
            damage = 10;

        if (PlayerPrefs.HasKey("Necro"))
            necro = PlayerPrefs.GetInt("Necro");
        else
            necro = 2;

        if (PlayerPrefs.HasKey("Guerreiro"))
            guerreiro = PlayerPrefs.GetInt("Guerreiro");
        else
            guerreiro = 10;

        if (PlayerPrefs.HasKey("Ladino"))
            ladino = PlayerPrefs.GetInt("Ladino");
        else
            ladino = 2;

        if (PlayerPrefs.HasKey("Mago"))
            mago = PlayerPrefs.GetInt("Mago");
        else
            mago = 2;
    }
}
