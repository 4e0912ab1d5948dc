/*
 * Feeds command text to Program.Run and checks the changes it prints, first one test per game
 * task, then the rules behind them. Play redirects Console.Out, runs the commands and splits the
 * output on the "> " echo. Element 0 then holds the start report and each later element the lines
 * printed for one command, which the tests pick from the end with ^1, ^2 and so on. The command
 * prefixes build on one another, each one reaching a later game state. Some tests also read or
 * drive Host after Play returns, using the state the last run left.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// die Engine ist statisch: ein Test nach dem anderen
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Ein Test je Aufgabe im Spiel, durch die Szenen und Befehle des Beispiels, dann die Regeln darunter
public class JobTests
{
    /// <summary>
    /// Each prefix extends the one before it. Unlocked waits long enough for the intro to unlock
    /// the desk, and Combined places the right evidence pair and closes the notebook. AtKey walks
    /// to the trash bin, inspects it and walks on to the key.
    /// </summary>
    const string Buero = "click Spielen\nclick Deutsch\n";
    const string Unlocked = Buero + "wait 5\n";
    const string Combined = Unlocked + "press tab\ndrag Beweis1 Slot1\ndrag Beweis2 Slot2\npress tab\n";
    const string AtKey = Combined + "press a 140\npress e\nwait 1\npress w 100\n";

    // was jeder Befehl ausgibt; [0] ist der Start
    static string[] Play(string commands)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            Program.Run(new StringReader(commands));
        }
        finally
        {
            // The old writer is restored in finally, so a run that throws does not leave later
            // tests' output redirected.
            Console.SetOut(console);
        }
        return output.ToString().Split("> ");
    }

    static void Shows(string step, params string[] lines)
    {
        // Each expected line must be followed by a newline, so it has to end a printed line:
        // Dialog text: N passes only when the text ends after that one letter, and Dialog text:
        // alone passes only for empty text.
        foreach (string line in lines)
            Assert.Contains(line + "\n", step);
    }

    [Fact]
    public void MainMenu_plays_and_quits()
    {
        Shows(Play("click Spielen")[^1], "scene: Sprachauswahl");
        // Beenden makes the game quit, which ends the reading loop, so click Spielen never runs
        // and the last element holds the quit message.
        Shows(Play("click Beenden\nclick Spielen")[^1], "the game quit");
    }

    [Fact]
    public void Language_choice_loads_the_office_in_that_language()
    {
        var steps = Play("click Spielen\nclick English\nwait 1");
        // The scene line comes with the click, after the one extra frame a new scene gets; the
        // typed text shows only after the wait.
        Shows(steps[^2], "scene: Buero");
        Assert.Contains("StartText text: Maybe I", steps[^1]);
    }

    [Fact]
    public void A_new_MainMenu_keeps_the_first_LanguageManager_and_its_language()
    {
        Shows(Play("click Spielen\nclick English\npress esc\nclick Hauptmenu")[^1], "Menu/Titel text: Where is my key?");
        Assert.Single(Host.objects, o => o.name == "LanguageManager");
    }

    [Fact]
    public void Labels_show_the_language_at_start_and_each_time_they_are_shown()
    {
        var steps = Play("click Spielen\nclick English\npress i\npress i\npress i");
        Shows(steps[0], "Menu/Titel text: Wo ist mein Schlüssel?");
        // The second press hides Info, which drops its text from the view, so at the third press
        // the text is new again and gets printed.
        Shows(steps[^1], "Info text: WASD walk, E inspect, Tab notebook, U investigate, Esc pause");
    }

    [Fact]
    public void Intro_types_its_line_then_unlocks_the_desk_and_hides()
    {
        var steps = Play(Buero + "wait 0.5\npress space\nwait 5");
        Assert.Contains("StartText text: Vielleicht ", steps[^3]);
        Assert.DoesNotContain("Schlüssel", steps[^3]);
        Shows(steps[^2], "StartText text: Vielleicht sollte ich langsam nach Hause... Aber wo ist nur wieder mein Schlüssel?");
        Shows(steps[^1], "Schreibtisch InteractableObject: on", "StartText: hidden");
    }

    [Fact]
    public void Walking_moves_turns_animates_and_plays_steps()
    {
        var steps = Play(Buero + "press d 40\nwait 0.1");
        // Forty frames holding d reach x 2 and a turn of 90 degrees about y; the wait after the
        // keys are released stops the animation and the steps.
        Shows(steps[^2], "Spieler position: (2, 0, 0)", "Spieler turn: (0, 90, 0)", "Spieler Animator: IsWalking True",
            "Spieler AudioSource: Schritte playing, loop True, volume 1");
        Shows(steps[^1], "Spieler AudioSource: stopped", "Spieler Animator: IsWalking False");
        Shows(Play(Buero + "press w d")[^1], "Spieler Animator: IsWalking True");
    }

    [Fact]
    public void Room_camera_turns_as_the_player_crosses_the_room()
    {
        Shows(Play(Buero + "press d 400")[^1], "Spielerkamera turn: (0, 10, 0)");
    }

    [Fact]
    public void Inspecting_switches_to_the_close_up_and_back()
    {
        var steps = Play(Unlocked + "press d 45\npress e\npress e");
        // Walking to the desk highlights it. The first e switches to the close-up with movement
        // off and the dialog one letter in. The second e brings back the player view and clears
        // the dialog.
        Shows(steps[^3], "Schreibtisch Renderer: Hervorgehoben");
        Shows(steps[^2], "Spieler PlayerMovement: off", "Spieler Renderer: Spieler, hidden", "Interaktionskamera: shown",
            "Dialog text: N", "system cursor: visible, None", "Schreibtisch Renderer: Normal");
        Shows(steps[^1], "Spieler PlayerMovement: on", "Spieler Renderer: Spieler", "Spielerkamera: shown", "Dialog text: ");
    }

    [Fact]
    public void Locked_objects_ignore_e()
    {
        // Without the wait after the office loads, nothing is unlocked yet, so across the whole
        // output e at the desk, the trash bin and the key gives no highlight, close-up, slide
        // sound or end screen.
        string output = string.Concat(Play(Buero + "press d 45\npress e\npress a 140\npress e\npress w 100\npress e"));
        Assert.DoesNotContain("Hervorgehoben", output);
        Assert.DoesNotContain("Interaktionskamera: shown", output);
        Assert.DoesNotContain("Schieben", output);
        Assert.DoesNotContain("Endbildschirm", output);
    }

    [Fact]
    public void Typewriter_completes_on_space_then_shows_the_next_line_and_clears()
    {
        var steps = Play(Unlocked + "press d 45\npress e\npress space\npress space\nwait 2\npress space");
        // Counting back from the end: the first space completes the line, the second starts the
        // next one, the wait finishes typing it, and the third space clears the dialog.
        Shows(steps[^4], "Dialog text: Nur Akten und ein kalter Kaffee.");
        Shows(steps[^3], "Dialog text: D");
        Shows(steps[^2], "Dialog text: Der Schlüssel ist nicht hier.");
        Shows(steps[^1], "Dialog text: ");
    }

    [Fact]
    public void Notebook_opens_on_tab_and_stops_interactions()
    {
        var steps = Play(Unlocked + "press d 45\npress tab\nwait 0.1\npress e\npress tab\nwait 0.1");
        // Opening the notebook hides the dialog at once, while the custom cursor image turns on
        // only in the report after the following wait, and turns off the same way after closing.
        Shows(steps[^5], "Notizbuch: shown", "Dialog: hidden");
        Shows(steps[^4], "Cursor Canvas/Custom Cursor Image: on (Cursor, 64 x 64)");
        Assert.DoesNotContain("Interaktionskamera", steps[^3]);
        Shows(steps[^2], "Notizbuch: hidden", "Dialog: shown");
        Shows(steps[^1], "Cursor Canvas/Custom Cursor Image: off (Cursor, 64 x 64)");
    }

    [Fact]
    public void Right_evidence_pair_shows_the_hint()
    {
        var steps = Play(Unlocked + "press tab\ndrag Beweis1 Slot1\ndrag Beweis2 Slot2");
        // The first drag prints the half-faded evidence while it is being dragged; after the drop
        // it sits under Slot1, which is a new path and so prints as a new shown line.
        Shows(steps[^2], "while dragged: Notizbuch/Beweis1 CanvasGroup: alpha 0.6", "Notizbuch/Slot1/Beweis1: shown");
        Shows(steps[^1], "Richtige Kombination!", "Hinweis: shown");
    }

    [Fact]
    public void Evidence_matches_in_either_order_and_goes_back_when_dropped_beside()
    {
        Shows(Play(Unlocked + "press tab\ndrag Beweis2 Slot1\ndrag Beweis1 Slot2")[^1], "Richtige Kombination!");
        var steps = Play(Unlocked + "press tab\ndrag Beweis1 Notizbuch\ndrag Beweis1 Slot1\ndrag Beweis3 Slot2\npress tab\npress a 140\npress e\nwait 1");
        // Dropped on the notebook beside the slots, Beweis1 is at the origin while dragged, and
        // afterwards no line starts with its notebook path, so nothing about it changed.
        Shows(steps[^7], "while dragged: Notizbuch/Beweis1 position: (0, 0, 0)");
        Assert.DoesNotContain("\nNotizbuch/Beweis1", steps[^7]);
        // A wrong pair prints its message without the hint, and the trash bin then stays in place
        // after e and a second's wait.
        Shows(steps[^5], "Keine passende Kombination");
        Assert.DoesNotContain("Hinweis", steps[^5]);
        Assert.DoesNotContain("Muelleimer position", steps[^1]);
    }

    [Fact]
    public void Unlocked_trash_bin_slides_away_and_unlocks_the_key()
    {
        var steps = Play(Combined + "press a 140\npress e\nwait 1\npress w 100");
        Shows(steps[^4], "Muelleimer Renderer: Hervorgehoben");
        Shows(steps[^3], "Muelleimer AudioSource once: Schieben played 1x");
        Shows(steps[^2], "Muelleimer position: (-5, 0, 2)");
        Shows(steps[^1], "Schluessel Renderer: Hervorgehoben");
    }

    [Fact]
    public void Key_shows_the_end_screen_which_quits_after_its_delay()
    {
        var steps = Play(AtKey + "press e\nwait 4.9\nwait 0.2");
        // The end screen turns the input off; waiting 4.9 seconds does not quit but 0.2 seconds
        // more does, so the quit falls between the two.
        Shows(steps[^3], "Endbildschirm: shown", "Endbildschirm text: Da ist ja mein Schlüssel! Ab nach Hause.", "keyboard: off", "mouse: off");
        Assert.DoesNotContain("the game quit", steps[^2]);
        Shows(steps[^1], "the game quit");
    }

    [Fact]
    public void End_screen_hidden_before_its_delay_does_not_quit()
    {
        Play(AtKey + "press e");
        // Host is driven directly here: the end screen is hidden before its delay runs out, and
        // then 600 more frames pass without a quit.
        Host.objects.First(o => o.name == "Endbildschirm").SetActive(false);
        for (int frame = 0; frame < 600; frame++)
            Host.Frame();
        Assert.False(Host.quit);
    }

    [Fact]
    public void Pause_menu_stops_the_game_and_shows_the_system_cursor()
    {
        var steps = Play(Unlocked + "press esc\npress esc");
        Shows(steps[^2], "time scale: 0", "system cursor: visible, None", "Spieler PlayerMovement: off", "Pausenmenue: shown");
        Shows(steps[^1], "time scale: 1", "system cursor: hidden, Locked", "Spieler PlayerMovement: on", "Pausenmenue: hidden");
    }

    [Fact]
    public void Pause_holds_invokes_coroutines_and_movement()
    {
        var steps = Play(Buero + "press esc\nwait 6\npress d 30\npress esc\nwait 0.1");
        Assert.DoesNotContain("StartText", steps[^4]);
        Assert.DoesNotContain("Spieler position", steps[^3]);
        Assert.Contains("StartText text: ", steps[^1]);
    }

    [Fact]
    public void Escape_canvas_and_custom_cursor_toggle_in_the_language_selection()
    {
        var steps = Play("click Spielen\npress esc\npress esc");
        Shows(steps[^2], "Escape Menu: shown", "Cursor Canvas/Custom Cursor Image: on (Cursor, 64 x 64)");
        Shows(steps[^1], "Escape Menu: hidden", "Cursor Canvas/Custom Cursor Image: off (Cursor, 64 x 64)");
    }

    [Fact]
    public void Hauptmenu_button_goes_back_to_the_main_menu_at_normal_speed()
    {
        Shows(Play(Buero + "press esc\nclick Hauptmenu")[^1], "scene: MainMenu", "time scale: 1");
    }

    [Fact]
    public void Beenden_button_quits()
    {
        Shows(Play(Buero + "press esc\nclick Beenden")[^1], "the game quit");
    }

    [Fact]
    public void Info_toggles_on_i_and_its_hint_hides_after_start()
    {
        var steps = Play(Buero + "press i\npress i\nwait 5");
        Shows(steps[^3], "Info: shown");
        Shows(steps[^2], "Info: hidden");
        Shows(steps[^1], "InfoHinweis: hidden");
    }

    [Fact]
    public void Evidence_hint_hides_after_each_time_it_is_shown()
    {
        var steps = Play(Unlocked + "press tab\ndrag Beweis1 Slot1\ndrag Beweis2 Slot2\nwait 5.1\ndrag Beweis1 Slot1\nwait 5.1");
        Shows(steps[^3], "Hinweis: hidden");
        Shows(steps[^2], "Hinweis: shown");
        Shows(steps[^1], "Hinweis: hidden");
    }

    [Fact]
    public void Investigation_mode_stops_walking_camera_and_typewriter()
    {
        var steps = Play(Unlocked + "press u\npress d 30\npress u");
        Shows(steps[^3], "Spieler PlayerMovement: off", "Spielerkamera RoomCamera: off", "Dialog WritingEffect: off", "system cursor: visible, None");
        Assert.DoesNotContain("Spieler position", steps[^2]);
        Shows(steps[^1], "Spieler PlayerMovement: on", "Spielerkamera RoomCamera: on", "Dialog WritingEffect: on", "system cursor: hidden, Locked");
    }

    [Fact]
    public void Custom_cursor_shows_with_the_close_up_and_follows_the_mouse()
    {
        Shows(Play(Unlocked + "press d 45\npress e\nmouse 300 200")[^1],
            "Cursor Canvas/Custom Cursor Image: on (Cursor, 64 x 64)", "Cursor Canvas/Custom Cursor position: (300, 200, 0)", "system cursor: hidden, None");
    }

    [Fact]
    public void FPSLimiter_sets_the_frame_rate_and_outlives_scene_loads()
    {
        Play("click Spielen");
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Contains(Host.objects, o => o.name == "FPSLimiter");
    }

    [Fact]
    public void Music_loops_from_the_start()
    {
        // With empty input no command runs, so only the start report exists; the looping music at
        // volume 2 is printed because it is not a default value.
        Shows(Play("")[0], "BackgroundMusik AudioSource: Musik playing, loop True, volume 2");
    }

    [Fact]
    public void Clicked_button_is_deselected_after_its_reset_time()
    {
        var steps = Play(Unlocked + "press esc\nclick Button\npress esc\nwait 1.9\nwait 0.2");
        // The click selects the button. After an esc and 1.9 seconds it is still selected, since
        // nothing prints, and 0.2 seconds later the selection is none.
        Shows(steps[^4], "selected: Button");
        Assert.DoesNotContain("selected", steps[^2]);
        Shows(steps[^1], "selected: none");
    }

    [Fact]
    public void Note_link_turns_red_on_a_click_on_it_only()
    {
        // The mouse commands set where the clicks land: the first click on the note, at x 110,
        // changes nothing, while the second, at x 250, hits the link and turns it red.
        var steps = Play(Buero + "click Muelleimer\nmouse 110 300\nclick Notiz\nmouse 250 300\nclick Notiz");
        Assert.DoesNotContain("Geklickt", steps[^3]);
        Assert.DoesNotContain("Notiz text", steps[^3]);
        Shows(steps[^1], "Geklickt: key", "Notiz text: Wo ist mein <link=\"key\"><color=#FF0000>alten Schlüssel</color></link>?");
    }

    [Fact]
    public void Note_is_hidden_until_the_trash_bin_is_clicked()
    {
        var steps = Play(Buero + "click Muelleimer");
        // The note is hidden when the office loads and prints no line, since a new hidden entry is
        // a default value; clicking the trash bin then shows it.
        Assert.DoesNotContain("Notiz", steps[^2]);
        Shows(steps[^1], "Notiz: shown");
    }
}
