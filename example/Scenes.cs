/*
 * Builds both scenes and the prefabs from code, as objects with their components and wired fields.
 * Register installs a builder that Engine calls with a scene name, plus factory functions under
 * resource paths. Game and Home share Common for the camera, event system and canvas, and call
 * Overlay last, so the message layer and waiting cover come after everything else. Node and Add
 * create the RectTransform objects, and Click wires a listener to a button. Object names here are
 * the paths that Host's commands and views search for.
 */
using Syrevia;
using Syrevia.TLMN;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the "Game" and "Home" scenes and the prefabs in code, as Unity would load them from the
/// project: objects, components, wired fields and tags. The UI sits under a canvas of 100 units to
/// a world unit, with the world centred on the screen.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // An unknown name logs an error and builds nothing.
        Engine.SceneBuilder = name =>
        {
            if (name == "Game") Game();
            else if (name == "Home") Home();
            else Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not in the build.");
        };
        // Each factory returns a fresh object on each call; the keys are the resource paths as
        // spelled here.
        Engine.Prefabs["Prefaps/Card"] = Card;
        // Same 40 by 56 size as a card.
        Engine.Prefabs["Prefaps/BaiUp"] = () => Add<Image>("BaiUp", null, 0, 0, 40, 56).gameObject;
        Engine.Prefabs["Prefaps/GameExp"] = () => Add<Text>("GameExp", null).gameObject;
        Engine.Prefabs["Prefaps/WonCash"] = () => Add<Text>("WonCash", null).gameObject;
        Engine.Prefabs["Prefaps/GameEffect/MessageBox"] = () =>
        {
            // Sits 300 units above the centre, with a Text child to hold the message.
            Image box = Add<Image>("MessageBox", null, 0, 300, 1000, 80);
            Add<Text>("Text", box.transform);
            return box.gameObject;
        };
        Engine.Prefabs["Prefaps/AvatarItem"] = () =>
        {
            AvatarEntity item = Add<AvatarEntity>("AvatarItem", null, 0, 0, 100, 100);
            item.imgAvatar = Add<Image>("Avatar", item.transform);
            // The button is on the same object as AvatarEntity, so Host's avatar command invokes
            // btnSelect on the chosen child.
            item.btnSelect = item.gameObject.AddComponent<Button>();
            return item.gameObject;
        };
    }

    /// <summary>
    /// The parent is set before the local position, so x and y are in parent space; scale is reset
    /// to one, and width and height default to zero.
    /// </summary>
    static GameObject Node(string name, Transform parent, float x = 0, float y = 0, float width = 0, float height = 0)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y);
        go.transform.localScale = Vector3.one;
        ((RectTransform)go.transform).sizeDelta = new Vector2(width, height);
        return go;
    }

    static T Add<T>(string name, Transform parent, float x = 0, float y = 0, float width = 0, float height = 0) where T : Component
    {
        return Node(name, parent, x, y, width, height).AddComponent<T>();
    }

    /// <summary>
    /// Shared by every button here; the listener is the handler that Host's clicks end up calling.
    /// </summary>
    static Button Click(string name, Transform parent, UnityAction onClick)
    {
        Button button = Add<Button>(name, parent);
        button.onClick.AddListener(onClick);
        return button;
    }

    static GameObject Card()
    {
        Card card = Add<Card>("Card", null, 0, 0, 40, 56);
        card.So = Add<Image>("So", card.transform);
        card.HoaNho = Add<Image>("HoaNho", card.transform);
        card.HoaTo = Add<Image>("HoaTo", card.transform);
        card.Anh = Add<Image>("Anh", card.transform);
        // The collider matches the card's 40 by 56 size.
        card.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(40, 56);
        card.gameObject.AddComponent<SpriteRenderer>();
        return card.gameObject;
    }

    /// <summary>
    /// What both scenes hold: a main camera with MouseClick, an EventSystem with
    /// PhysicalDragThreshold, the canvas with its background, and the MessageManager parent.
    /// </summary>
    static Transform Common(out Image background)
    {
        GameObject camera = new GameObject("Main Camera", typeof(Camera), typeof(MouseClick));
        // The MainCamera tag is the one Unity's Camera.main looks for.
        camera.tag = "MainCamera";
        // Host's home view reads pixelDragThreshold from this EventSystem.
        new GameObject("EventSystem", typeof(EventSystem), typeof(PhysicalDragThreshold));
        Transform canvas = Node("Canvas", null).transform;
        // 0.01 makes 100 canvas units one world unit, so the 1920 by 1080 background spans 19.2 by
        // 10.8 world units around the origin.
        canvas.localScale = new Vector3(0.01f, 0.01f, 1f);
        background = Add<Image>("Background", canvas, 0, 0, 1920, 1080);
        return canvas;
    }

    static void Overlay(Transform canvas)
    {
        // Host finds the canvas as this node's parent and scans its Text children for messages
        // each frame.
        Node("Messages", canvas).tag = "MessageManager";
        Add<Waiting>("Waiting", canvas, 0, 0, 1920, 1080);
    }

    /// <summary>
    /// The settings panel, closed (scaled to zero across); goHome is the screen it covers.
    /// </summary>
    static SettingManager Settings(Transform canvas, GameObject goHome, Image background)
    {
        SettingManager setting = Add<SettingManager>("Setting", canvas, 0, 0, 800, 600);
        // Zero x scale is the closed state; Host reads any x scale above zero as open.
        setting.transform.localScale = new Vector3(0, 1, 1);
        setting.goHome = goHome;
        setting.goSetting = setting.gameObject;
        setting.imgBackground = background;
        setting.audioSource = setting.gameObject.AddComponent<AudioSource>();
        setting.btnVibrate = Toggle("Vibrate", setting.transform, setting.btnVibrate_OnClick);
        setting.btnSound = Toggle("Sound", setting.transform, setting.btnSound_OnClick);
        setting.imgSkin = Add<Image>("Skin", setting.transform);
        // These names match Host's Setting/SkinForward, Setting/SkinBackward and Setting/Back
        // paths.
        Click("SkinForward", setting.transform, setting.btnSkinForward_OnClick);
        Click("SkinBackward", setting.transform, setting.btnSkinBackward_OnClick);
        Click("Back", setting.transform, setting.btnBack_OnClick);
        return setting;
    }

    /// <summary>
    /// Children are built in the order Label, On, Off, so On is child 1, the one SettingsView
    /// checks.
    /// </summary>
    static GameObject Toggle(string name, Transform parent, UnityAction onClick)
    {
        Button button = Click(name, parent, onClick);
        Add<Text>("Label", button.transform).text = name;
        Node("On", button.transform);
        Node("Off", button.transform);
        return button.gameObject;
    }

    static DialogBox Dialog(Transform canvas)
    {
        DialogBox dialog = Add<DialogBox>("Dialog", canvas);
        // Built at zero scale, closed; DialogOpen counts it as open above 0.5 scale.
        dialog.goDialogBox = Node("Box", dialog.transform, 0, 0, 800, 400);
        dialog.goDialogBox.transform.localScale = Vector3.zero;
        dialog.txtTitle = Add<Text>("Title", dialog.goDialogBox.transform);
        dialog.txtContent = Add<Text>("Content", dialog.goDialogBox.transform);
        // Close sits under Box, which sits under Dialog, so Host's Click finds the DialogBox two
        // levels up.
        Click("Close", dialog.goDialogBox.transform, dialog.Hide);
        return dialog;
    }

    static void Game()
    {
        Transform canvas = Common(out Image background);
        GameObject goGame = Node("Game", canvas, 0, 0, 1920, 1080);
        // Seat i sits at (seatX[i], seatY[i]): 0 at bottom left, 1 at right, 2 at top, 3 at left;
        // Host treats seat 0 as the player.
        float[] seatX = { -800, 800, 0, -800 }, seatY = { -430, 50, 400, 50 };
        Player[] seats = new Player[4];
        for (int i = 0; i < 4; i++)
        {
            Player seat = seats[i] = Add<Player>("Player" + i, goGame.transform, seatX[i], seatY[i], 150, 150);
            seat.imgAvatar = Add<Image>("Avatar", seat.transform);
            seat.txtName = Add<Text>("Name", seat.transform);
            seat.txtCash = Add<Text>("Cash", seat.transform);
            seat.txtStar = Add<Text>("Star", seat.transform);
            seat.txtCardNumber = Add<Text>("CardNumber", seat.transform);
            seat.txtAffect = Add<Text>("Affect", seat.transform);
            seat.txtCashAffect = Add<Text>("CashAffect", seat.transform);
            seat.progressTimer = Add<Image>("Timer", seat.transform);
            // Starts empty, so the view shows timer 0.00 until the game fills it.
            seat.progressTimer.fillAmount = 0f;
        }
        GameObject deck = Node("Deck", goGame.transform);

        // Kept outside the canvas; Host finds the GameManager by type and only reads it.
        GameObject managers = new GameObject("GameManager");
        managers.tag = "GameManager";
        GameManager gm = managers.AddComponent<GameManager>();
        ButtonManager buttons = managers.AddComponent<ButtonManager>();
        buttons.gm = gm;
        gm.googleAnalytics = managers.AddComponent<GoogleAnalyticsV4>();
        gm.goGame = goGame;
        gm.imgBackground = background;
        gm.AllPlayers = seats;
        gm.deckHolder = deck;
        // Each object name, lower-cased by Host.Shown, is the command that clicks it: ready, play,
        // clear, pass.
        gm._btnReady = Click("Ready", goGame.transform, buttons.Ready_OnClick).gameObject;
        gm._btnDanhBai = Click("Play", goGame.transform, buttons.DanhBai_OnClick).gameObject;
        gm._btnBoChon = Click("Clear", goGame.transform, buttons.BoChon_OnClick).gameObject;
        gm._btnBoLuot = Click("Pass", goGame.transform, buttons.BoLuot_OnClick).gameObject;
        gm._btnTest = Node("Test", goGame.transform);
        Add<Text>("Text", gm._btnTest.transform);
        // All four start hidden and appear only when the game scripts turn them on.
        gm._btnReady.SetActive(false);
        gm._btnDanhBai.SetActive(false);
        gm._btnBoChon.SetActive(false);
        gm._btnBoLuot.SetActive(false);
        // Leave and Settings are never hidden here, which is why Host always lists them.
        Click("Leave", goGame.transform, buttons.Back_OnClick);
        Click("Settings", goGame.transform, buttons.Setting_OnClick);

        // Built after goGame so it lies over the table; goGame is the screen the panel covers.
        gm.goSetting = Settings(canvas, goGame, background).gameObject;
        gm.dialogBox = Dialog(canvas);
        // Added last, so Messages and the full-screen Waiting cover come after every other canvas
        // child.
        Overlay(canvas);
    }

    static void Home()
    {
        Transform canvas = Common(out Image background);
        GameObject goHome = Node("Home", canvas, 0, 0, 1920, 1080);
        HomeManager home = goHome.AddComponent<HomeManager>();
        home.imgAvatar = Add<Image>("Avatar", goHome.transform);
        home.txtName = Add<Text>("Name", goHome.transform);
        home.txtCash = Add<Text>("Cash", goHome.transform);
        home.txtStar = Add<Text>("Star", goHome.transform);

        SettingManager setting = Settings(canvas, goHome, background);
        // Only the Home settings panel gets a background of its own.
        setting.imgBackgroundSelf = Add<Image>("Background", setting.transform);

        UserInfoManager info = Add<UserInfoManager>("UserInfo", canvas, 0, 0, 1200, 800);
        // Closed at zero x scale, like the settings panel.
        info.transform.localScale = new Vector3(0, 1, 1);
        info.goHome = goHome;
        info.goUserInfo = info.gameObject;
        info.goSetting = setting.gameObject;
        // An InputField; Host sets its text and then calls UserName_EndEdit.
        info.txtName = Add<InputField>("Name", info.transform);
        info.imgAvatar = Add<Image>("Avatar", info.transform);
        // Starts with no children; Host's "avatar N" picks its Nth child, and the view counts
        // them.
        info.goScrollAvatar = Node("Avatars", info.transform);
        Click("Back", info.transform, info.btnBack_OnClick);
        // A second dialog, separate from any table dialog; HomeView prints it when open.
        info.winCashDialog = Dialog(canvas);

        RankManager rank = Add<RankManager>("Rank", canvas, 0, 0, 1200, 800);
        rank.transform.localScale = new Vector3(0, 1, 1);
        rank.goHome = goHome;
        rank.goRank = rank.gameObject;
        rank.goSetting = setting.gameObject;
        Transform header = Node("Tabs", rank.transform).transform;
        rank.btnHeaderTabs = new Button[3];
        for (int i = 0; i < 3; i++)
        {
            // A copy per iteration, because the for variable is shared by every lambda and would
            // be 3 when a tab is clicked.
            int tab = i;
            Button button = rank.btnHeaderTabs[i] = Click("Tab" + i, header, () => rank.Tab_Change(tab));
            // Only tab 0 starts with Chosen active and the others with Plain, so the view first
            // reports tab 0.
            Node("Chosen", button.transform).AddComponent<BringToFront>().gameObject.SetActive(i == 0);
            Node("Plain", button.transform).SetActive(i != 0);
        }
        // HomeView reaches this ScrollRect as the parent of the content node to print its
        // position.
        ScrollRect scroll = Add<ScrollRect>("Scroll", rank.transform);
        rank.goContentScroll = Node("Content", scroll.transform);
        // Ten rows with rank numbers 1 to 10 already set but empty names, so the view skips them
        // until names are filled in.
        for (int i = 1; i <= 10; i++)
        {
            Row("Row" + i, rank.goContentScroll.transform).txtRank.text = i.ToString();
        }
        // The player's own row sits outside the scroll content.
        rank.userRank = Row("Self", rank.transform);
        Click("Back", rank.transform, rank.btnBack_OnClick);

        Modal(canvas);
        Overlay(canvas);
    }

    static RankEntity Row(string name, Transform parent)
    {
        RankEntity row = Add<RankEntity>(name, parent);
        row.txtRank = Add<Text>("Rank", row.transform);
        row.txtName = Add<Text>("Name", row.transform);
        row.txtValue = Add<Text>("Value", row.transform);
        return row;
    }

    /// <summary>
    /// The modal panel, hidden: a full-screen tint that closes it when tapped, over a content box
    /// holding the alert art, the title, the message and a bottom panel of three buttons.
    /// </summary>
    static void Modal(Transform canvas)
    {
        ModalPanel modal = Add<ModalPanel>("ModalPanel", canvas);
        // The tint opacity given to the ModalPanel.
        modal.Opacity = 0.6f;
        Image tint = Add<Image>("Panel", modal.transform, 0, 0, 1920, 1080);
        modal.modalPanelObject = tint.gameObject;
        // The tint doubles as a button: tapping anywhere on it calls ClosePanelTrigger.
        tint.gameObject.AddComponent<Button>().onClick.AddListener(modal.ClosePanelTrigger);
        GameObject content = Node("Content", tint.transform, 0, 0, 600, 400);
        modal.background = Add<Image>("Background", content.transform).gameObject;
        modal.imgTilte = Add<Image>("Title", content.transform);
        modal.alertText = Add<Text>("Text", content.transform);
        modal.bottomPanel = Node("Bottom", content.transform);
        modal.btn1 = ModalButton("Button1", modal.bottomPanel.transform);
        modal.btn2 = ModalButton("Button2", modal.bottomPanel.transform);
        modal.btn3 = ModalButton("Button3", modal.bottomPanel.transform);
        // Hidden at start; the ModalPanel shows it when needed.
        tint.gameObject.SetActive(false);
    }

    static Button ModalButton(string name, Transform parent)
    {
        // Each modal button gets an Image and a Text child for its icon and label.
        Button button = Add<Button>(name, parent);
        Add<Image>("Image", button.transform);
        Add<Text>("Text", button.transform);
        return button;
    }
}
