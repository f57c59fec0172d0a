// The host's part of each scene that the code loads: it creates the GameObjects with their names and
// components, sets their Inspector fields and wires each Button to the method the scene calls.
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Each builder here sets up a scene's objects, fields and button wiring when UnityHost loads that
/// scene. Object names matter, because commands reach objects by path and some code finds objects
/// by name.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each name is the one UnityHost.LoadScene is called with, for example "02-player" runs
    /// Player360.
    /// </summary>
    public static void Register()
    {
        UnityHost.Register("Start", () => { GameObject go = Obj("Main"); go.AddComponent<JieKo>(); go.AddComponent<SceneJumpCtrl>(); });
        // Only the XuanZeYanJing component is added, with its u3 field set to false.
        UnityHost.Register("Glasses", () => Obj("Main").AddComponent<XuanZeYanJing>().u3 = false);
        UnityHost.Register("Card", Card);
        UnityHost.Register("02-player", Player360);
        UnityHost.Register("NBAPlayer", NBAPlayer);
        UnityHost.Register("CatPlayer", CatPlayer);
    }

    /// <summary>
    /// The parent is set before the active flag. An object made with active false stays out of Show
    /// and cannot be clicked until some code activates it.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    static Text Txt(string name, GameObject parent, string text = "")
    {
        Text t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// Every button also gets an Image on the same object. With a null click, no listener is added,
    /// so the caller can attach one later, as the XiaLa and PinDao buttons do.
    /// </summary>
    static Button Btn(string name, GameObject parent, UnityAction click, bool active = true)
    {
        GameObject go = Obj(name, parent, active);
        go.AddComponent<Image>();
        Button b = go.AddComponent<Button>();
        if (click != null) b.onClick.AddListener(click);
        return b;
    }

    static Toggle Tog(string name, GameObject parent, UnityAction click)
    {
        Toggle t = Obj(name, parent).AddComponent<Toggle>();
        if (click != null) t.onClick.AddListener(click);
        return t;
    }

    /// <summary>
    /// A sprite carries only a name, which is what Show prints for an Image.
    /// </summary>
    static Sprite Spr(string name) { return new Sprite { name = name }; }
    /// <summary>
    /// This is the off-screen spot for hidden panels. PinDaoLieBiao.XiangQingBtn parks the list at
    /// the same (10000, 10000, 0) and moves the detail panel into the list's old position.
    /// </summary>
    static Vector3 Away { get { return new Vector3(10000, 10000, 0); } }

    static void Card()
    {
        GameObject canvas = Obj("Canvas");
        canvas.AddComponent<Canvas>();
        PanelManager manager = canvas.AddComponent<PanelManager>();
        PinDaoUI pinDaoUI = canvas.AddComponent<PinDaoUI>();
        UI_Test uiTest = canvas.AddComponent<UI_Test>();
        TuiChu tuiChu = canvas.AddComponent<TuiChu>();
        // Only the home panel "Panel" starts active. The list, detail and downloads panels start
        // inactive.
        GameObject home = Obj("Panel", canvas);
        GameObject list = Obj("Panel (1)", canvas, false);
        GameObject detail = Obj("Panel (2)", canvas, false);
        GameObject saved = Obj("HuanCunYe", canvas, false);
        // The three hidden panels also start off-screen, like a panel that the swap code has
        // parked.
        list.transform.position = detail.transform.position = saved.transform.position = Away;
        manager.initPanel = home;
        (uiTest.p_panel, uiTest.c_panel, uiTest.b_panel) = (home, list, detail);
        (tuiChu.obj, tuiChu.obj1, tuiChu.obj2) = (list, detail, saved);
        (pinDaoUI.panal, pinDaoUI.c_panel, pinDaoUI.xiangqing) = (list, home, detail);

        // Detail panel
        detail.AddComponent<JieMuJi>();
        XiangQing_Json xiangQing = detail.AddComponent<XiangQing_Json>();
        QingXiDu qingXiDu = detail.AddComponent<QingXiDu>();
        HaiShiBoFang haiShi = detail.AddComponent<HaiShiBoFang>();
        // The detail panel has one related item, "Item0". It carries XiangQing_Id and BoFang, and
        // becomes the single entry of XiangQing_Json's pinDao and pinDaoImg arrays.
        GameObject item = Obj("Item0", detail);
        item.AddComponent<XiangQing_Id>();
        BoFang boFang = item.AddComponent<BoFang>();
        (xiangQing.jieShao, xiangQing.biaoqian) = (Txt("Desc", detail), Txt("Title", detail));
        (xiangQing.daoyan, xiangQing.yanyuan) = (Txt("Director", detail), Txt("Actors", detail));
        RawImage cover = Obj("Cover", detail).AddComponent<RawImage>();
        (xiangQing.pinDao, xiangQing.pinDaoImg) = (new[] { item }, new[] { cover });
        // The SD, HD and UHD toggles call QingXiDu's BiaoBtn, GaoBtn and ChaoBtn in turn. BoFang
        // receives their GameObjects in that same order.
        boFang.xuanzeBtn = new[] { Tog("SD", detail, qingXiDu.BiaoBtn), Tog("HD", detail, qingXiDu.GaoBtn), Tog("UHD", detail, qingXiDu.ChaoBtn) }
            .Select(t => t.gameObject).ToArray();
        // "YiHuanCun" starts hidden and "WeiHuanCun" starts shown. These two objects and the
        // Download button are the same instances handed to BoFang, QingXiDu and HaiShiBoFang, so
        // any of the three can switch them.
        GameObject yi = Obj("YiHuanCun", detail, false), wei = Obj("WeiHuanCun", detail);
        Button download = Btn("Download", detail, haiShi.HuanCun);
        Btn("Play", detail, haiShi.BoFang);
        Btn("Back", detail, uiTest.UI_Panel1Fan);
        (boFang.xiangPan, boFang.shouyePan, boFang.img, boFang.huanBtn, boFang.yihuancun, boFang.weihuancun) = (detail, home, cover, download, yi, wei);
        (boFang.tex, boFang.tex1, boFang.tex2, boFang.tex3) = (xiangQing.biaoqian, xiangQing.jieShao, xiangQing.daoyan, xiangQing.yanyuan);
        (qingXiDu.huanBtn, qingXiDu.yihuancun, qingXiDu.weihuancun) = (download, yi, wei);
        (haiShi.huanBtn, haiShi.yihuancun, haiShi.weihuancun) = (download, yi, wei);

        // Downloads panel
        HuanCun huanCun = saved.AddComponent<HuanCun>();
        // The object's name "HuanCunYe" is the target of UnityTools.Report's
        // UnitySendMessage("HuanCunYe", "ShuaXin", ...), so download progress reaches this panel
        // only under that name.
        HuanCunShuaXin shuaXin = saved.AddComponent<HuanCunShuaXin>();
        // There are twelve download slots, "Item0" to "Item11". The arrays built below are
        // parallel, with index i always belonging to slot i.
        GameObject[] slots = Enumerable.Range(0, 12).Select(i => Obj("Item" + i, saved)).ToArray();
        huanCun.huanCunImg = slots.Select(s => Obj("Image", s).AddComponent<RawImage>()).ToArray();
        // HuanCun and HuanCunShuaXin are given the very same arrays, so both write to the same
        // Text and button objects.
        huanCun.tex = shuaXin.tex = slots.Select(s => Txt("State", s)).ToArray();
        huanCun.title = slots.Select(s => Txt("Title", s)).ToArray();
        // The Resume, Pause and Play buttons start inactive. Resume and Pause carry XiazaiUrl, and
        // Play carries HuanCunUrl. Each button passes its own GameObject to the HuanCun method.
        huanCun.xiaZaiBtn = shuaXin.xiazaiBtn = slots.Select(s => Slot<XiazaiUrl>("Resume", s, huanCun.XiaZaiBtn)).ToArray();
        huanCun.zanTingBtn = shuaXin.zantingBtn = slots.Select(s => Slot<XiazaiUrl>("Pause", s, huanCun.ZhanTingBtn)).ToArray();
        huanCun.boFangBtn = shuaXin.boFangBtn = slots.Select(s => Slot<HuanCunUrl>("Play", s, huanCun.KaiShiBoFAngBtn)).ToArray();
        huanCun.zheImg = shuaXin.zheImg = slots.Select(s => Obj("Cover", s, false)).ToArray();
        huanCun.startTexture = new Texture2D { name = "start" };
        huanCun.pagText = Txt("Page", saved);
        Btn("Next", saved, huanCun.XiaYe);
        Btn("Previous", saved, huanCun.ShangYe);
        Btn("Back", saved, huanCun.huanCunPalFanBtn);
        (huanCun.huanCunPal, huanCun.ShouYePal, huanCun.pindaoPal) = (saved, home, list);

        // Channel list
        PinDaoLieBiao lieBiao = list.AddComponent<PinDaoLieBiao>();
        // There are nine list slots. Each lambda captures its own s, so a click passes that slot
        // to XiangQingBtn, which reads the slot's JieMuJi id. PinDaoLieBiao's request code needs
        // the Button and JieMuJi on every slot.
        lieBiao.pinDao = Enumerable.Range(0, 9).Select(i => Obj("Item" + i, list)).ToArray();
        lieBiao.pinDaoImg = lieBiao.pinDao.Select(s => { s.AddComponent<JieMuJi>(); RawImage r = s.AddComponent<RawImage>(); Button b = s.AddComponent<Button>(); b.onClick.AddListener(() => lieBiao.XiangQingBtn(s)); return r; }).ToArray();
        lieBiao.pag = Txt("Page", list, "第1页");
        lieBiao.xiangqing = detail;
        // The tags "Tag0" to "Tag4" get ids "1" to "5" and the title at the same index, for
        // example i = 0 gives id "1" with titles[0].
        string[] titles = { "美女", "运动", "占星公寓", "科技", "冒险" };
        pinDaoUI.biaoqianBtn = Enumerable.Range(0, 5).Select(i =>
        {
            Toggle t = Tog("Tag" + i, list, null);
            (t.gameObject.AddComponent<PinDao>().id, t.GetComponent<PinDao>().title) = ((i + 1).ToString(), titles[i]);
            t.onClick.AddListener(() => pinDaoUI.PinDaoBiaoBtn(t.gameObject));
            return t.gameObject;
        }).ToArray();
        Btn("Back", list, uiTest.UI_PanelFan);
        // The list's downloads button calls huanCunPalBtnpin, while the home one calls
        // huanCunPalBtn.
        Btn("HuanCunBtn", list, huanCun.huanCunPalBtnpin);

        // Home
        ZuiXinNeiRong zuiXin = home.AddComponent<ZuiXinNeiRong>();
        zuiXin.pinDao = Enumerable.Range(0, 9).Select(i => Obj("ZuiXin" + i, home)).ToArray();
        // The nine "ZuiXin" slots each send their own GameObject to BoFang.ZuiXinBtn, the same
        // BoFang that belongs to the detail panel's item.
        zuiXin.pinDaoImg = zuiXin.pinDao.Select(s => { s.AddComponent<XiangQing_Id>(); RawImage r = s.AddComponent<RawImage>(); s.AddComponent<Button>().onClick.AddListener(() => boFang.ZuiXinBtn(s)); return r; }).ToArray();
        ReMen_Json reMen = home.AddComponent<ReMen_Json>();
        reMen.pinDao = Enumerable.Range(0, 5).Select(i => Obj("ReMen" + i, home)).ToArray();
        // The five "ReMen" slots get a Button but no listener here.
        reMen.pinDaoImg = reMen.pinDao.Select(s => { s.AddComponent<JieMuJi>(); RawImage r = s.AddComponent<RawImage>(); s.AddComponent<Button>(); return r; }).ToArray();
        // The home channel buttons "PinDao0" to "PinDao4" carry the same ids and titles as the
        // list's tags, and they call PinDaoBtn instead of PinDaoBiaoBtn.
        for (int i = 0; i < 5; i++)
        {
            Button b = Btn("PinDao" + i, home, null);
            (b.gameObject.AddComponent<PinDao>().id, b.GetComponent<PinDao>().title) = ((i + 1).ToString(), titles[i]);
            b.onClick.AddListener(() => pinDaoUI.PinDaoBtn(b.gameObject));
        }
        Btn("HuanCunBtn", home, huanCun.huanCunPalBtn);
        GameObject title = Obj("Title", home);
        // TitleContral's text is the Text added on the same object, which is then set to "VR".
        title.AddComponent<TitleContral>().text = title.AddComponent<Text>();
        title.GetComponent<Text>().text = "VR";
        Button drop = Btn("XiaLa", home, null);
        // XiaLa is added after the button exists, so its Xia is attached to the click afterwards.
        // The "Menu" it opens starts inactive, and the "Close" button inside it calls Guan.
        XiaLa xiaLa = drop.gameObject.AddComponent<XiaLa>();
        xiaLa.obj = Obj("Menu", drop.gameObject, false);
        drop.onClick.AddListener(xiaLa.Xia);
        Btn("Close", xiaLa.obj, xiaLa.Guan);
        Button vr = Btn("VR", home, null);
        vr.onClick.AddListener(vr.gameObject.AddComponent<DianJi>().Dian);
        Obj("FPS", home).AddComponent<Text>().gameObject.AddComponent<FPS>();
    }

    /// <summary>
    /// This makes an inactive button that carries a marker component T. Clicking it hands the
    /// button's own GameObject to click.
    /// </summary>
    static GameObject Slot<T>(string name, GameObject parent, System.Action<GameObject> click) where T : Component, new()
    {
        Button b = Btn(name, parent, null, false);
        b.gameObject.AddComponent<T>();
        b.onClick.AddListener(() => click(b.gameObject));
        return b.gameObject;
    }

    /// <summary>The part the player scenes share: the player object, its UI and the loading overlay.</summary>
    static PlayerUIManager Player(GameObject camera)
    {
        // The name "Player" must stay, because Player360 finds this object with
        // GameObject.Find("Player").
        GameObject player = Obj("Player");
        player.AddComponent<MediaPlayerCtrl>();
        player.AddComponent<PlayerControl>();
        player.AddComponent<PlayerCtrl>();
        GameObject ui = Obj("PlayerUI");
        PlayerUIManager m = ui.AddComponent<PlayerUIManager>();
        m.camera = camera;
        (m.text_pastime, m.text_totaltime) = (Txt("PastTime", ui), Txt("TotalTime", ui));
        // The SD, HD and UHD buttons call OnDefinitionChanged with 0, 1 and 2. The Text added to
        // each button's object is what text_sd, text_hd and text_ud point to. Player360 later
        // looks these buttons up by these names under "PlayerUI".
        m.text_sd = Btn("SD", ui, () => m.OnDefinitionChanged(0)).gameObject.AddComponent<Text>();
        m.text_hd = Btn("HD", ui, () => m.OnDefinitionChanged(1)).gameObject.AddComponent<Text>();
        m.text_ud = Btn("UHD", ui, () => m.OnDefinitionChanged(2)).gameObject.AddComponent<Text>();
        (m.text_sd.text, m.text_hd.text, m.text_ud.text) = ("标清", "高清", "超清");
        m.btn_back = Btn("Back", ui, m.OnBackClick);
        m.btn_play = Btn("Play", ui, m.OnPlayClick);
        m.btn_vol_up = Btn("VolUp", ui, m.UIVolUP);
        m.btn_vol_down = Btn("VolDown", ui, m.UIVolDown);
        m.progress_bar = Obj("Progress", ui).AddComponent<Slider>();
        // Only "Seek" reports value changes, through SeekVideo. "Progress" has no listener.
        m.ctrlSlider = Obj("Seek", ui).AddComponent<Slider>();
        m.ctrlSlider.onValueChanged.AddListener(m.SeekVideo);
        (m.spr_play, m.spr_pause) = (Spr("play"), Spr("pause"));
        // The loading overlay is a root object with a "Ready" panel, holding the spinner and tip,
        // and an "Error" panel.
        GameObject loading = Obj("Loading");
        LoadingUIManager l = loading.AddComponent<LoadingUIManager>();
        (l.readyPanel, l.errorPanel) = (Obj("Ready", loading), Obj("Error", loading));
        l.img_loading = Obj("Spinner", l.readyPanel).AddComponent<Image>();
        l.txt_tip = Txt("Tip", l.readyPanel);
        return m;
    }

    static GameObject PlainCamera()
    {
        GameObject camera = Obj("Camera");
        camera.AddComponent<Camera>();
        return camera;
    }

    static void Player360()
    {
        // "Head" is a child of "VRCamera" and is the object that holds the Camera, so it is what
        // PlayerUIManager gets as camera.
        GameObject vrCamera = Obj("VRCamera");
        vrCamera.AddComponent<Cardboard>();
        GameObject head = Obj("Head", vrCamera);
        head.AddComponent<CardboardHead>();
        head.AddComponent<StereoController>();
        head.AddComponent<Camera>();
        PlayerUIManager ui = Player(head);

        GameObject modes = Obj("Modes");
        Player2DUIManager p2d = modes.AddComponent<Player2DUIManager>();
        p2d.VRCamera = vrCamera;
        GameObject normal = Obj("NormalMode");
        NormalModeUIManager n = normal.AddComponent<NormalModeUIManager>();
        p2d.normal_mode_Panel = normal;
        p2d.vr_mode_Panel = Obj("VRMode");
        VRModeUIManager v = p2d.vr_mode_Panel.AddComponent<VRModeUIManager>();
        (n.topbar, n.bottombar) = ((RectTransform)Obj("Top", normal).transform, (RectTransform)Obj("Bottom", normal).transform);
        // The bars are placed 700 units above and below the centre, scaled by screen height
        // against 1080. For example, a 720-pixel screen gives 700 * 720 / 1080 ≈ 466.7.
        n.topbar.localPosition = new Vector3(0, 700 * Screen.height / 1080f, 0);
        n.bottombar.localPosition = new Vector3(0, -700 * Screen.height / 1080f, 0);
        n.btn_back = Btn("Back", n.topbar.gameObject, ui.OnBackClick);
        n.btn_play = Btn("Play", n.bottombar.gameObject, ui.OnPlayClick);
        // The Mode button has two listeners, which UnityEvent calls in the order added:
        // n.OnCtrlModeChanged first, then p2d.OnTrackModeChanged. The VR panel's Mode button is
        // wired the same way.
        n.btn_mode = Btn("Mode", n.bottombar.gameObject, n.OnCtrlModeChanged);
        n.btn_mode.onClick.AddListener(p2d.OnTrackModeChanged);
        Btn("ToVR", n.bottombar.gameObject, p2d.ChangeToVRMode);
        n.progress = Obj("Progress", n.bottombar.gameObject).AddComponent<Slider>();
        n.text_progress = Txt("Time", n.bottombar.gameObject);
        n.text_definition = Txt("Definition", n.bottombar.gameObject);
        // The SD, HD and UHD buttons built in Player also notify NormalModeUIManager. This works
        // only because Player has already run above.
        foreach (string q in new[] { "SD", "HD", "UHD" }) ui.transform.FindChild(q).GetComponent<Button>().onClick.AddListener(n.OnDefinitionChanged);
        (n.spr_play, n.spr_pause, n.spr_hand, n.spe_gyroscope) = (Spr("play"), Spr("pause"), Spr("hand"), Spr("gyroscope"));
        v.btn_mode = Btn("Mode", p2d.vr_mode_Panel, v.OnCtrlModeChanged);
        v.btn_mode.onClick.AddListener(p2d.OnTrackModeChanged);
        Btn("ToNormal", p2d.vr_mode_Panel, p2d.ChangeToNormalMode);
        (v.spr_hand, v.spe_gyroscope) = (Spr("hand"), Spr("gyroscope"));

        Obj("Remote").AddComponent<RemoteControl>().cameraGo = vrCamera;
        GameObject ctrl = Obj("CtrlPanel");
        CtrlPanelUIManager c = ctrl.AddComponent<CtrlPanelUIManager>();
        c.ctrl_panel = (RectTransform)Obj("Panel", ctrl).transform;
        c.btn_more = Btn("More", ctrl, c.OpenPanel);
        // This is the Image that Btn added to the "More" button.
        c.img_more = c.btn_more.image;
        c.img_toolsbar = Obj("Toolsbar", c.ctrl_panel.gameObject).AddComponent<Image>();
        Btn("Close", c.ctrl_panel.gameObject, c.ClosePanel);

        GameObject debug = Obj("UITest");
        UITest t = debug.AddComponent<UITest>();
        // This relies on Player having already created "Player" with its MediaPlayerCtrl.
        t.playerCtrl = GameObject.Find("Player").GetComponent<MediaPlayerCtrl>();
        (t.t1, t.t2, t.t3, t.t4, t.t5) = (Txt("T1", debug), Txt("T2", debug), Txt("T3", debug), Txt("T4", debug), Txt("T5", debug));
        foreach ((string name, UnityAction a) in new (string, UnityAction)[] { ("Load", t.load), ("Play", t.play), ("Pause", t.pause), ("Unload", t.unload), ("Seek5s", t.seek5s), ("Play1", t.play1), ("Play2", t.play2) })
            Btn(name, debug, a);

        GameObject mesh = Obj("LoadingMesh");
        mesh.AddComponent<MeshRenderer>();
        // FrameAnimation gets four textures, "loading0" to "loading3", and the mesh's MeshRenderer
        // texture is what Show reports.
        mesh.AddComponent<FrameAnimation>().textures = Enumerable.Range(0, 4).Select(i => new Texture2D { name = "loading" + i }).ToArray();
    }

    static void NBAPlayer()
    {
        Player(PlainCamera());
        NBAPlayerCtrl nba = Obj("NBA").AddComponent<NBAPlayerCtrl>();
        nba.grayBack = (Texture2D)Resources.Load("NBA/gray");
        // The cards "Card0" to "Card2" start inactive, at x = i * 4 - 4 (that is -4, 0 and 4) and
        // z = 10. NBAPlayerCtrl.Start activates as many as cards.json has entries for.
        nba.cardItems = Enumerable.Range(0, 3).Select(i =>
        {
            GameObject card = Obj("Card" + i, nba.gameObject, false);
            card.transform.localPosition = new Vector3(i * 4 - 4, 0, 10);
            CardItem c = card.AddComponent<CardItem>();
            c.frontCard = Obj("Front", card).AddComponent<MeshRenderer>();
            c.backCard = Obj("Back", card).AddComponent<MeshRenderer>();
            // Both faces get a BoxCollider, so that NBAPlayerCtrl.PlayVideo can switch off every
            // card's colliders through DisableCollider.
            c.boxColliders = new[] { c.frontCard.gameObject.AddComponent<BoxCollider>(), c.backCard.gameObject.AddComponent<BoxCollider>() };
            // Buttons on the front and back faces let a click command trigger OnTriggleFront and
            // OnTriggleBack.
            c.frontCard.gameObject.AddComponent<Button>().onClick.AddListener(c.OnTriggleFront);
            c.backCard.gameObject.AddComponent<Button>().onClick.AddListener(c.OnTriggleBack);
            c.effect = Obj("Effect", card, false);
            return c;
        }).ToArray();
        // "Screen" is a root object that starts inactive. PlayVideo moves it to the chosen card
        // and activates it.
        nba.screen2D = Obj("Screen", null, false);
        nba.screen2D.AddComponent<MediaPlayerCtrl>();
        Player2DCtrl p = nba.screen2D.AddComponent<Player2DCtrl>();
        // The "Replay" button re-activates the screen. It starts with the Button disabled, which
        // Show lists as button(disabled).
        p.btnPlayback = Btn("Replay", null, () => nba.screen2D.SetActive(true));
        p.btnPlayback.enabled = false;
    }

    static void CatPlayer()
    {
        GameObject camera = PlainCamera();
        Player(camera);
        GameObject cat = Obj("Cat");
        CatPlayerCtrl c = cat.AddComponent<CatPlayerCtrl>();
        Btn("Pen", cat, c.OnClickWithPen);
        Btn("Car", cat, c.OnClickWithCar);
        Btn("Tools", cat, c.OnClickWithTools);
        Btn("Dogs", cat, c.OnClickWithDogs);
        ViewZoomOnTouch view = camera.AddComponent<ViewZoomOnTouch>();
        (view.mainCam, view.distance) = (camera.GetComponent<Camera>(), 60);
    }
}
