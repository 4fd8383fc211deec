// The main scene, built in code as the scene file would hold it, and the taps that reach its buttons.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MainScene
{
    /// <summary>
    /// Store ids. CampingID is used in three places below: as the Camping Pack item's store id, as
    /// the argument of AddThemePack, and as the theme pack's purchaseID.
    /// </summary>
    public const string DrinkIfID = "com.partygames.drinkif", HumdingerID = "com.partygames.humdinger", CampingID = "com.partygames.campingpack";

    /// <summary>
    /// Canvas and Managers, in that order; Program passes them to SceneManager.LoadScene after
    /// Build returns.
    /// </summary>
    public GameObject[] roots;
    public MainMenuController menu;
    public GameController game;
    public DataHandler data;
    public StoreController store;
    /// <summary>
    /// Keyed by each button's GameObject name, which is the name Tap looks up. Adding a second
    /// button with the same name replaces the first. Store item buttons are not kept here.
    /// </summary>
    public readonly Dictionary<string, Button> buttons = new Dictionary<string, Button>();

    /// <summary>
    /// Only creates and wires objects; nothing is loaded until Program hands roots to SceneManager.
    /// </summary>
    public static MainScene Build()
    {
        var scene = new MainScene();
        var canvas = new GameObject("Canvas");
        var managers = new GameObject("Managers");
        scene.roots = new[] { canvas, managers };

        GameController game = scene.game = managers.AddComponent<GameController>();
        DataHandler data = scene.data = managers.AddComponent<DataHandler>();
        StoreController store = scene.store = managers.AddComponent<StoreController>();
        Purchaser purchaser = managers.AddComponent<Purchaser>();
        managers.AddComponent<FirebaseConnector>();
        managers.AddComponent<RateMyAppAdvanced>();

        // The menu, with the settings and the store sliding over it.
        GameObject menuObject = Child("Menu", canvas);
        MainMenuController menu = scene.menu = menuObject.AddComponent<MainMenuController>();
        // One CanvasGroup serves as both the menu controller's group and game.mainMenu, so when
        // either controller fades it, the same buttons show or hide.
        menu.menu = game.mainMenu = menuObject.AddComponent<CanvasGroup>();
        menu.anim = menuObject.AddComponent<Animation>();
        menu.animSpeed = 1.5f;
        menu.ScreenShot = new Texture2D(1, 1) { name = "ScreenShot" };
        // Settings and Store start inactive, so Tap refuses their buttons until a slide-in clip
        // turns the panel on.
        GameObject settings = Child("Settings", menuObject, false);
        GameObject storeObject = Child("Store", menuObject, false);
        // Each clip's callback gets the normalized time, from 0 to 1, every frame. A slide-in
        // turns its panel on at once, while a slide-out keeps it on until t reaches 1, so the
        // panel goes only when the clip ends.
        menu.anim.AddClip("SettingsSlideIn", 1, t => settings.SetActive(true));
        menu.anim.AddClip("SettingsSlideOut", 1, t => settings.SetActive(t < 1));
        menu.anim.AddClip("StoreSlideIn", 1, t => storeObject.SetActive(true));
        menu.anim.AddClip("StoreSlideOut", 1, t => storeObject.SetActive(t < 1));
        scene.AddButton("start", menuObject, menu.OnClickStart);
        scene.AddButton("settings", menuObject, menu.OnClickSettings);
        scene.AddButton("store", menuObject, menu.OnClickStore);
        scene.AddButton("suggestions", menuObject, menu.OnClickSuggestions);
        scene.AddButton("rate", menuObject, menu.OnClickRate);
        scene.AddButton("share", menuObject, menu.OnClickShare);

        scene.AddButton("back settings", settings, menu.OnClickBackFromSettings);
        // modes, switched and infos are parallel arrays: entry i of each belongs to the same mode,
        // so an entry added to one must go at the same place in all three.
        string[] modes = { "charades", "threeinfive", "lotto", "rather", "drinkif", "humdinger" };
        UnityAction<bool>[] switched = { menu.OnClickCharades, menu.OnClickThreeInFive, menu.OnClickLotto, menu.OnClickRather, menu.OnClickDrinkIf, menu.OnClickHumdinger };
        UnityAction[] infos = { menu.OnClickInfoCharades, menu.OnClickInfo3In5, menu.OnClickInfoLotto, menu.OnClickedInfoRather, menu.OnClickInfoDrinkIf, menu.OnClickInfoHumdinger };
        GameObject[] rows = new GameObject[modes.Length];
        Switch[] switches = new Switch[modes.Length];
        for (int i = 0; i < modes.Length; i++)
        {
            // Each row holds its mode's switch, named after the mode, and its info button. Typing
            // "charades" flips the switch and "info charades" taps the info button.
            rows[i] = Child(modes[i] + " row", settings);
            switches[i] = scene.AddSwitch(modes[i], rows[i], switched[i]);
            scene.AddButton("info " + modes[i], rows[i], infos[i]);
        }
        // These indexes follow the order of modes: 4 is drinkif and 5 is humdinger, which is why
        // rows[4] and rows[5] below are those two rows.
        menu.charades = switches[0];
        menu.threeInFive = switches[1];
        menu.lotto = switches[2];
        menu.rather = switches[3];
        menu.drinkIf = switches[4];
        menu.humdinger = switches[5];
        menu.drinkIfObject = rows[4];
        menu.humdingerObject = rows[5];
        // The mute switch sits directly under Settings, with no row and no info button.
        menu.mute = scene.AddSwitch("mute", settings, menu.OnClickMute);

        scene.AddButton("back store", storeObject, menu.OnClickBackFromStore);
        scene.AddButton("restore", storeObject, purchaser.RestorePurchases);
        // Store item objects go under Content. Tap's "info N" and "buy N" count Content's
        // children, so N is an item's place among them, starting at 1.
        store.contentWindow = (RectTransform)new GameObject("Content", typeof(RectTransform)).transform;
        store.contentWindow.parent = storeObject.transform;
        // The prefab is made without a parent, so it is not under roots.
        store.storeItemPrefab = StoreItemPrefab();
        // The Camping Pack passes 3, 3, 3, 2, which Item stores as charadesAdd 3, lottoAdd 3,
        // threeAdd 3 and ratherAdd 2. The two game modes pass no counts.
        store.activeStoreItems = new List<StoreItem>
        {
            Item(StoreItemType.THEME, "Camping Pack", "Questions for a night around the campfire.", CampingID, () => store.AddThemePack(CampingID), 3, 3, 3, 2),
            Item(StoreItemType.GAMEMODE, "Humdinger", "Hum or whistle a song until someone guesses it.", HumdingerID, menu.ActivateHumdinger),
            Item(StoreItemType.GAMEMODE, "Drink If...", "Everyone the statement applies to must drink!", DrinkIfID, menu.ActivateDrinkIf),
        };

        // The round: prompt, countdown on the fire timer, pass screen, left shown as laid out; the game hides them as it loads.
        GameObject text = Child("Text", canvas);
        game.text = text.AddComponent<CanvasGroup>();
        game.gameAnimation = text.AddComponent<Animation>();
        game.gameAnimation.AddClip("GameText", 1, t => FadeIn(game.text, t));
        game.askText = Label("Ask", text);
        game.titleText = Label("Title", text);
        game.gameText = Label("Game", text);
        game.gameText2 = Label("Game2", text);
        game.intermediateText = Label("Intermediate", text);
        game.timerButton = scene.AddButton("timer", text, game.OnTimerClicked).gameObject;
        // The label is a child of the timer button, so Shown hides it whenever it hides that
        // button.
        game.doneTimerText = Label("Timer label", game.timerButton);
        scene.AddButton("skip", text, game.OnSkipClicked);

        GameObject timer = Child("Timer", canvas);
        game.timer = timer.AddComponent<CanvasGroup>();
        FireTimer fireTimer = timer.AddComponent<FireTimer>();
        fireTimer.fire = Child("Fire", timer).transform;
        fireTimer.sparks = Child("Sparks", timer).transform;
        fireTimer.lights = Child("Lights", timer).transform;
        fireTimer.timerText = Label("Countdown", timer);
        fireTimer.doneSound = timer.AddComponent<AudioSource>();
        // With this name set, AudioSource.Play prints "sound TimerDone".
        fireTimer.doneSound.clip = new AudioClip { name = "TimerDone" };
        scene.AddButton("done", timer, game.OnClickTimerDone);

        GameObject pass = Child("Pass", canvas);
        game.pass = pass.AddComponent<CanvasGroup>();
        game.passAnimation = pass.AddComponent<Animation>();
        game.passAnimation.AddClip("PassAnimation", 1, t => FadeIn(game.pass, t));
        // The pass button calls the Sounds component, not the game controller.
        AnimationSounds sounds = Child("Sounds", pass).AddComponent<AnimationSounds>();
        scene.AddButton("pass", pass, sounds.OnPassClicked);

        // Exit sits directly under Canvas, so none of the round's CanvasGroups can hide it; only
        // Canvas and exit's own object decide whether it is shown.
        game.exitButton = scene.AddButton("exit", canvas, game.EndGameClicked).gameObject;
        game.fadeTime = 1;

        data.charadesQuestions = new List<string> { "Walrus", "Riding a bike", "Brushing your teeth" };
        data.lottoQuestions = new List<string> { "you lose an arm", "you can never eat pizza again", "you must live on a boat" };
        data.threeInFiveQuestions = new List<string> { "fruits", "car brands", "rivers" };
        // Each entry holds two choices separated by '&'.
        data.wouldYouRatherQuestions = new List<string> { "eat a lemon&eat a chili", "fly&swim", "be tall&be fast" };
        data.drinkIfQuestions = new List<string> { "broken a bone", "sung karaoke", "missed a flight" };
        data.humdingerQuestions = new List<string> { "Happy Birthday", "Jingle Bells", "Twinkle Twinkle Little Star" };
        data.themePacks = new List<ThemePackInfo> { new ThemePackInfo { packName = "Camping", resourceName = "CampingPack", purchaseID = CampingID } };
        return scene;
    }

    /// <summary>Taps a button by its name; store items are "info N" and "buy N", by place in the store's list.</summary>
    public bool Tap(string name)
    {
        // The name is split on single spaces. "buy 2" gives place 2, while "info charades" fails
        // the number parse and falls through to the dictionary.
        string[] words = name.Split(' ');
        Button button;
        if (words.Length == 2 && (words[0] == "info" || words[0] == "buy") && int.TryParse(words[1], out int place))
        {
            // Place counts from 1, so place 2 takes child index 1. Zero, a negative number or a
            // place past the last child gives null, which is reported as no such button.
            StoreItemPrefab item = place > 0 && place <= store.contentWindow.childCount ? store.contentWindow.GetChild(place - 1).GetComponent<StoreItemPrefab>() : null;
            button = item == null ? null : words[0] == "info" ? item.info : item.purchase;
        }
        else
            buttons.TryGetValue(name, out button);
        // When the name matches nothing, or Shown finds the button hidden, the problem is printed
        // and nothing is invoked.
        if (button == null || !Shown(button.transform))
        {
            Console.WriteLine(button == null ? "There is no button \"" + name + "\"." : "\"" + name + "\" is not shown.");
            return false;
        }
        button.onClick.Invoke();
        return true;
    }

    /// <summary>
    /// "info N" and "buy N" are patterns for the help line, not keys. Typed literally, they fail
    /// the number parse and match no button.
    /// </summary>
    public IEnumerable<string> Names() => buttons.Keys.Concat(new[] { "info N", "buy N" });

    /// <summary>
    /// Walks from the button up to the top object. Any inactive object on the way, or any
    /// CanvasGroup that does not block raycasts, hides the button. Alpha is not checked, so a group
    /// at alpha 0 that still blocks raycasts counts as shown.
    /// </summary>
    static bool Shown(Transform transform)
    {
        for (; transform != null; transform = transform.parent)
        {
            CanvasGroup group = transform.GetComponent<CanvasGroup>();
            if (!transform.gameObject.activeSelf || group != null && !group.blocksRaycasts)
                return false;
        }
        return true;
    }

    /// <summary>
    /// A new GameObject starts active, so only passing active as false changes its state here.
    /// </summary>
    static GameObject Child(string name, GameObject parent, bool active = true)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.SetActive(active);
        return child;
    }

    static Text Label(string name, GameObject parent) => Child(name, parent).AddComponent<Text>();

    static void FadeIn(CanvasGroup group, float t)
    {
        group.alpha = t;
        // Raycasts are blocked only at t >= 1, so during a fade Tap treats every button under the
        // group as hidden until t reaches 1.
        group.blocksRaycasts = t >= 1;
    }

    Button AddButton(string name, GameObject parent, UnityAction onClick) => AddButton(Child(name, parent), onClick);

    Button AddButton(GameObject gameObject, UnityAction onClick)
    {
        Button button = gameObject.AddComponent<Button>();
        // Added as a persistent call, the kind of call Instantiate keeps when it copies events.
        button.onClick.AddPersistentListener(onClick);
        buttons[gameObject.name] = button;
        return button;
    }

    /// <summary>
    /// The switch's own object also gets a Button under the switch's name. Tapping it runs
    /// Switch.OnClick, which flips isOn and passes the new value to onValueChanged.
    /// </summary>
    Switch AddSwitch(string name, GameObject parent, UnityAction<bool> onValueChanged)
    {
        GameObject gameObject = Child(name, parent);
        Switch toggle = gameObject.AddComponent<Switch>();
        toggle.knob = Child(name + " on", gameObject);
        toggle.onValueChanged.AddPersistentListener(onValueChanged);
        AddButton(gameObject, toggle.OnClick);
        return toggle;
    }

    /// <summary>
    /// Info and Buy get no listeners here and are not added to buttons; Tap reaches them only
    /// through "info N" and "buy N" on items under Content.
    /// </summary>
    static GameObject StoreItemPrefab()
    {
        var prefab = new GameObject("StoreItem");
        StoreItemPrefab item = prefab.AddComponent<StoreItemPrefab>();
        item.background = prefab.AddComponent<Image>();
        item.typeText = Label("Type", prefab);
        item.nameText = Label("Name", prefab);
        item.priceText = Label("Price", prefab);
        item.icon = Child("Icon", prefab).AddComponent<Image>();
        item.info = Child("Info", prefab).AddComponent<Button>();
        item.purchase = Child("Buy", prefab).AddComponent<Button>();
        return prefab;
    }

    // StoreItem's serialized private fields are set the way the engine's loader sets them.
    static StoreItem Item(StoreItemType type, string name, string description, string storeID, UnityAction action, params int[] added)
    {
        var item = new StoreItem { type = type, name = name, description = description };
        // added is either empty, which leaves the four counts at their defaults, or holds at least
        // four values in the order charades, lotto, three, rather. Passing one to three values
        // throws IndexOutOfRangeException.
        if (added.Length > 0)
        {
            item.charadesAdd = added[0];
            item.lottoAdd = added[1];
            item.threeAdd = added[2];
            item.ratherAdd = added[3];
        }
        var purchased = new UnityEvent();
        purchased.AddPersistentListener(action);
        // The private fields are found by name; if a name is not found, GetField returns null and
        // SetValue throws NullReferenceException.
        typeof(StoreItem).GetField("storeID", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(item, storeID);
        typeof(StoreItem).GetField("action", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(item, purchased);
        return item;
    }
}
