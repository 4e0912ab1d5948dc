// Die Build-Liste: die drei Szenen, im Code so aufgebaut, wie die Szenendateien sie einrichten.
// Bilder und Klänge sind leere Platzhalter.
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Each entry pairs a scene name with the method that builds it. Host.Start loads the first
    /// entry, so the game opens on MainMenu. SceneManager.LoadSceneAsync takes an index into this
    /// array, so 0 is MainMenu, 1 Sprachauswahl and 2 Buero, and reordering changes both.
    /// </summary>
    public static readonly (string, System.Action)[] BuildList =
    {
        ("MainMenu", MainMenu), ("Sprachauswahl", Sprachauswahl), ("Buero", Buero)
    };

    /// <summary>
    /// The position is set before parenting, and SetParent keeps world positions, so x, y and z are
    /// always world coordinates, not offsets from the parent.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, z);
        if (parent != null)
            go.transform.SetParent(parent.transform);
        return go;
    }

    // private [SerializeField]-Felder, wie der Inspector sie setzt
    static void Set(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);

    /// <summary>
    /// TMP_Text requires a RectTransform, so this call also swaps the object's Transform for one;
    /// later calls on the same object find it already there.
    /// </summary>
    static TMP_Text Text(GameObject go, string text)
    {
        var component = go.AddComponent<TMP_Text>();
        component.text = text;
        return component;
    }

    static void Label(GameObject go, string german, string english)
    {
        var label = go.AddComponent<LanguageText>();
        label.textComponent = Text(go, "");
        label.germanText = german;
        label.englishText = english;
    }

    /// <summary>
    /// The button is a new child of parent with the given name. Callers pass a method of a
    /// component they have already added, so a click runs on that exact instance.
    /// </summary>
    static Button Button(GameObject parent, string name, UnityEngine.Events.UnityAction onClick)
    {
        var button = Make(name, parent).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// With shown false the canvas is created inactive, so behaviours added to it later get no
    /// Awake or OnEnable until something activates it.
    /// </summary>
    static GameObject Canvas(string name, bool shown = true)
    {
        var canvas = Make(name);
        canvas.AddComponent<Canvas>();
        canvas.SetActive(shown);
        return canvas;
    }

    /// <summary>
    /// Called with no cameras, cursorVisibleCameras becomes an empty array, as in Sprachauswahl;
    /// Buero passes the close-up camera.
    /// </summary>
    static cursor CustomCursor(params Camera[] cameras)
    {
        var script = Make("Cursor").AddComponent<cursor>();
        Set(script, "cursorSprite", new Sprite { name = "Cursor" });
        Set(script, "cursorVisibleCameras", cameras);
        return script;
    }

    /// <summary>
    /// The desk, key and bin all use these same two instances, both on their renderers and in their
    /// normal and highlight fields.
    /// </summary>
    static readonly Material normal = new Material { name = "Normal" }, highlight = new Material { name = "Hervorgehoben" };

    static GameObject Thing(string name, float x, float z)
    {
        var go = Make(name, null, x, 0f, z);
        go.AddComponent<Renderer>().materials = new[] { normal };
        return go;
    }

    static void MainMenu()
    {
        // Only this scene creates these three objects; the other scenes build without them.
        Make("LanguageManager").AddComponent<LanguageManager>();
        Make("FPSLimiter").AddComponent<FPSLimiter>();
        Set(Make("BackgroundMusik").AddComponent<BackgroundMusik>(), "music", new AudioClip { name = "Musik" });
        Make("EventSystem").AddComponent<EventSystem>();
        var menu = Canvas("Menu");
        var start = menu.AddComponent<Start>();
        start.canvas = menu;
        Button(menu, "Spielen", start.PlayGame);
        Button(menu, "Beenden", start.QuitGame);
        Label(Make("Titel", menu), "Wo ist mein Schlüssel?", "Where is my key?");
    }

    static void Sprachauswahl()
    {
        // Each scene makes its own EventSystem, since a scene load removes every object not kept
        // across loads.
        Make("EventSystem").AddComponent<EventSystem>();
        var canvas = Canvas("Sprachauswahl");
        var selection = canvas.AddComponent<LanguageSelection>();
        Button(canvas, "Deutsch", selection.SelectGerman);
        Button(canvas, "English", selection.SelectEnglish);
        Label(Make("Titel", canvas), "Wähle deine Sprache", "Choose your language");
        // The escape menu starts hidden. Its two buttons call components that live on the menu
        // itself, and escapee holds both the menu and a cursor with no cameras.
        var menu = Canvas("Escape Menu", false);
        Button(menu, "Hauptmenu", menu.AddComponent<hauptmenuzuruck>().LoadMainMenu);
        Button(menu, "Beenden", menu.AddComponent<endgame>().Quit);
        var escape = Make("Escape").AddComponent<escapee>();
        escape.canvas = menu;
        escape.customCursor = CustomCursor();
    }

    static void Buero()
    {
        Make("EventSystem").AddComponent<EventSystem>();
        var game = Make("Spiel");

        var player = Make("Spieler");
        var movement = player.AddComponent<PlayerMovement>();
        movement.animator = player.AddComponent<Animator>();
        movement.walkingSound = new AudioClip { name = "Schritte" };
        player.AddComponent<Renderer>().materials = new[] { new Material { name = "Spieler" } };
        var playerCamera = Make("Spielerkamera", null, 0f, 5f, -10f).AddComponent<Camera>();
        // RoomCamera sits on the same object as this camera and gets the player's transform; the
        // player itself stays at the origin.
        var roomCamera = playerCamera.gameObject.AddComponent<RoomCamera>();
        roomCamera.player = player.transform;
        // The close-up camera starts inactive and is the only camera handed to the cursor.
        var closeUp = Make("Interaktionskamera", null, 5f, 2f, -2f).AddComponent<Camera>();
        closeUp.gameObject.SetActive(false);
        var customCursor = CustomCursor(closeUp);

        var dialog = Make("Dialog");
        // This one WritingEffect is shared by the desk's InteractableObject and by
        // InvestigationMode.
        var typewriter = dialog.AddComponent<WritingEffect>();
        typewriter.textComponent = Text(dialog, "");

        // bis zum Ende des Intros gesperrt
        var desk = Thing("Schreibtisch", 5f, 0f);
        var inspect = desk.AddComponent<InteractableObject>();
        inspect.enabled = false;
        inspect.player = player.transform;
        inspect.normalMaterial = normal;
        inspect.highlightMaterial = highlight;
        inspect.playerCamera = playerCamera;
        inspect.interactionCamera = closeUp;
        inspect.typewriter = typewriter;
        inspect.germanTexts = new[] { "Nur Akten und ein kalter Kaffee.", "Der Schlüssel ist nicht hier." };
        inspect.englishTexts = new[] { "Only files and a cold coffee.", "The key is not here." };
        inspect.playerMovement = movement;
        inspect.playerObject = player;

        var intro = Make("StartText");
        var startText = intro.AddComponent<StartText>();
        startText.textComponent = Text(intro, "");
        // The list holds the desk object, whose InteractableObject was created disabled above.
        startText.enableObjects = new List<GameObject> { desk };

        var key = Thing("Schluessel", -5f, 7f);
        var endKey = key.AddComponent<EndKey>();
        endKey.player = player.transform;
        endKey.normalMaterial = normal;
        endKey.highlightMaterial = highlight;
        // The end screen starts hidden. EndScreenQuit's private cursorScript gets the same cursor
        // as the notebook, and the label sits on the canvas object itself.
        endKey.canvasObject = Canvas("Endbildschirm", false);
        Set(endKey.canvasObject.AddComponent<EndScreenQuit>(), "cursorScript", customCursor);
        Label(endKey.canvasObject, "Da ist ja mein Schlüssel! Ab nach Hause.", "There is my key! Time to go home.");

        var bin = Thing("Muelleimer", -5f, 0f);
        var binMovement = bin.AddComponent<MullMovement>();
        binMovement.player = player.transform;
        binMovement.normalMaterial = normal;
        binMovement.highlightMaterial = highlight;
        binMovement.targetPosition = Make("Muelleimer Ziel", null, -5f, 0f, 2f).transform;
        binMovement.movementSound = new AudioClip { name = "Schieben" };
        binMovement.endKeyToEnable = endKey;
        var note = Make("Notiz", null, 100f, 300f);
        // At 10 units per visible character from the note at (100, 300), the 12 characters of "Wo
        // ist mein " come first and "alten Schlüssel" covers characters 12 to 26. A point from x
        // 220 up to 370 and within 10 units of y 300 therefore hits link 0, whose id is key.
        note.AddComponent<ClickHandlerText>().textComponent =
            Text(note, "Wo ist mein <link=\"key\"><color=#00FFFF>alten Schlüssel</color></link>?");
        bin.AddComponent<ShowText>().textObject = note;

        var hint = Make("Hinweis");
        Label(hint, "Vielleicht im Mülleimer?", "Maybe in the trash bin?");
        // The hint starts inactive; it is the object that the coffee-cup and note combination
        // names to activate.
        hint.AddComponent<Selbstzerstoerung>();
        hint.SetActive(false);
        var notebook = Canvas("Notizbuch");
        var combinations = notebook.AddComponent<EvidenceCombinationManager>();
        // Only the pair Kaffeetasse and Zettel is listed; Foto is in no combination.
        combinations.combinations.Add(new EvidenceCombinationManager.Combination
        {
            evidence1 = "Kaffeetasse", evidence2 = "Zettel", objectToActivate = hint, movementToEnable = binMovement
        });
        string[] evidence = { "Kaffeetasse", "Zettel", "Foto" };
        for (int i = 0; i < evidence.Length; i++)
        {
            // Items stand 150 units apart at y 400, at x 100, 250 and 400 for i 0 to 2, and each
            // Beweis gets the matching evidence ID.
            var item = Make("Beweis" + (i + 1), notebook, 100f + 150f * i, 400f);
            item.AddComponent<Image>();
            item.AddComponent<CanvasGroup>();
            item.AddComponent<EvidenceDrag>();
            item.AddComponent<Beweis>().evidenceID = evidence[i];
        }
        for (int number = 1; number <= 2; number++)
        {
            var slot = Make("Slot" + number, notebook, 200f * number, 150f);
            slot.AddComponent<Image>();
            var evidenceSlot = slot.AddComponent<EvidenceSlot>();
            evidenceSlot.manager = combinations;
            evidenceSlot.slotNumber = number;
        }
        var showNotebook = game.AddComponent<ShowNotizbuch>();
        showNotebook.canvasObject = notebook;
        // Only the desk's InteractableObject and the dialog object are passed here; the key and
        // bin are not.
        showNotebook.interactableObjects = new[] { inspect };
        showNotebook.objectsToDisable = new[] { dialog };
        showNotebook.cursorScript = customCursor;

        var info = Canvas("Info", false);
        Label(info, "WASD laufen, E untersuchen, Tab Notizbuch, U Ermitteln, Esc Pause",
            "WASD walk, E inspect, Tab notebook, U investigate, Esc pause");
        // InfoKey is added without keeping a reference, so the pause setup below fetches it with
        // GetComponent.
        game.AddComponent<InfoKey>().canvas = info;
        var infoHint = Make("InfoHinweis");
        Label(infoHint, "I für Infos", "I for info");
        infoHint.AddComponent<InfoOpen>();

        var investigation = game.AddComponent<InvestigationMode>();
        investigation.playerMovement = movement;
        investigation.cameraMovement = roomCamera;
        investigation.typewriter = typewriter;

        var pause = Canvas("Pausenmenue", false);
        pause.AddComponent<ShowCursor>();
        Button(pause, "Hauptmenu", pause.AddComponent<hauptmenuzuruck>().LoadMainMenu);
        Button(pause, "Beenden", pause.AddComponent<endgame>().Quit);
        var reset = game.AddComponent<buttonres>();
        // The reset button is created with reset.ButtonClicked as its listener and then stored in
        // that same buttonres, so the component holds the button that calls it.
        reset.button = Button(pause, "Button", reset.ButtonClicked);
        var menu = game.AddComponent<IngameMenu>();
        menu.canvas = pause;
        // Nine behaviours are listed for the pause menu. The typewriter, StartText, the
        // combination manager, buttonres and IngameMenu itself are not among them.
        menu.scriptsToDisable = new MonoBehaviour[]
        {
            movement, roomCamera, inspect, binMovement, endKey, showNotebook, investigation, game.GetComponent<InfoKey>(), customCursor
        };
    }
}
