/*
 * Drives the app through its jobs end to end, each test acting as a user would: it opens a scene
 * or starts playback, clicks objects by path, sends host commands, and advances simulated time
 * with Wait before asserting. Much of what is checked is static state shared across scenes and
 * panels (UnityTools, ShiPinURL, Content, ObjectStateCtrl, Player), so each test starts from
 * Reset. The Wait lengths matter: the assertions after them expect requests, panel moves and scene
 * loads to have finished, and shortening a wait can leave them reading the previous state.
 */
using System.IO;
using System.Linq;
using com.galrinex.vr.tools;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Run;

/// <summary>One test a job of JOBS.md, started as a user starts it.</summary>
public class JobTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so Reset runs before each one; the statics set
    /// below would otherwise persist from one test to the next in the same process.
    /// </summary>
    public JobTests() { Reset(); }

    [Fact]
    public void Job01_LaunchFromIntent()
    {
        UnityTools.platform = "testtv";
        Scene("Start");
        Wait(0.1f);
        Assert.Equal("Card", Application.loadedLevelName);
        Assert.Equal("testtv", JieKo.qudaohao);
        UnityTools.scene = 5;
        // The asserts tie the first entry to Player.url and the second, "1", to
        // Content.currentDefi being 1; the remaining entries are not checked here.
        UnityTools.playUrl = new[] { Media("1101", "hd"), "1", Media("1101", "sd"), Media("1101", "hd"), "" };
        UnityHost.LoadScene("Start");
        Wait(0.2f);
        Assert.Equal("02-player", Application.loadedLevelName);
        Assert.Equal(Media("1101", "hd"), Player.url);
        Assert.Equal(1, Content.currentDefi);
    }

    [Fact]
    public void Job02_GlassesLauncher()
    {
        // With glasses set to "1", the Glasses scene must already have moved on to Dvr, with no
        // Wait in between.
        UnityTools.glasses = "1";
        Scene("Glasses");
        Assert.Equal("Dvr", Application.loadedLevelName);
    }

    [Fact]
    public void Job03_HomeLatest()
    {
        Scene("Card");
        Wait(1);
        // ZuiXin0 to ZuiXin8 are nine slots; the asserts fix the first as vid 1141 and the ninth
        // as 1061.
        XiangQing_Id first = Get<XiangQing_Id>(Home + "/ZuiXin0"), last = Get<XiangQing_Id>(Home + "/ZuiXin8");
        Assert.Equal(("1141", "峡谷探险", Api + "img/114-thumb.png"), (first.vid, first.title, first.imgurl));
        Assert.Equal("1061", last.vid);
        // Textures from WWW are named after their URL, which is how the test tells which image a
        // RawImage received.
        Assert.Equal(first.imgurl, Get<RawImage>(Home + "/ZuiXin0").texture.name);
    }

    [Fact]
    public void Job04_HomeRoll()
    {
        Scene("Card");
        Wait(1);
        Assert.Equal(new[] { "101", "112", "111" }, Enumerable.Range(0, 3).Select(i => Get<JieMuJi>(Home + "/ReMen" + i).id));
        Assert.Equal(Api + "img/roll-2.png", Get<RawImage>(Home + "/ReMen1").texture.name);
        // Three roll entries fill slots 0 to 2, so the buttons of slots 3 and 4, which get no
        // entry, must be disabled.
        Assert.Equal(new[] { true, true, true, false, false }, Enumerable.Range(0, 5).Select(i => Get<Button>(Home + "/ReMen" + i).enabled));
        ReMen_Json reMen = Get<ReMen_Json>(Home);
        (reMen.pinDao, reMen.pinDaoImg) = (reMen.pinDao.Take(2).ToArray(), reMen.pinDaoImg.Take(2).ToArray());
        Get<RawImage>(Home + "/ReMen1").texture = null;
        reMen.QingQiuShuJu();
        Wait(1);
        Assert.Equal(Api + "img/roll-2.png", Get<RawImage>(Home + "/ReMen1").texture.name);
    }

    [Fact]
    public void Job05_ChannelPage()
    {
        Scene("Card");
        Click(Home + "/PinDao1");
        Wait(1);
        Assert.False(Active(Home));
        // Opening channel 1 must hide Home, check Tag1 and record id "2" with its title as
        // SecondPage.
        Assert.True(Get<Toggle>(List + "/Tag1").isOn);
        Assert.Equal(("2", "运动"), (ObjectStateCtrl.Instance.SecondPage.id, ObjectStateCtrl.Instance.SecondPage.title));
        Assert.Equal("111", Get<JieMuJi>(List + "/Item0").id);
        // That list fills only Item0, so Item1's button is expected disabled, while Tag0 fills at
        // least nine items, enabling Item8.
        Assert.False(Get<Button>(List + "/Item1").enabled);
        Click(List + "/Tag0");
        Wait(1);
        Assert.Equal("101", Get<JieMuJi>(List + "/Item0").id);
        Assert.True(Get<Button>(List + "/Item8").enabled);
        Assert.Equal("第1页", Text(List + "/Page"));
        Click(List + "/Tag1");
        Wait(1);
        // Going back to the shorter Tag1 list must leave Item1 with no texture, so images from the
        // longer list may not linger.
        Assert.Null(Get<RawImage>(List + "/Item1").texture);
    }

    [Fact]
    public void Job06_DetailFromChannelList()
    {
        Scene("Card");
        Click(Home + "/PinDao0");
        Wait(1);
        Click(List + "/Item0");
        Wait(1.5f);
        Assert.False(Active(List));
        Assert.True(FanBtnPanDuan.xiangqing);
        Assert.Equal("101", ObjectStateCtrl.Instance.ThirdPage.id);
        Assert.Equal(("晨光瑜伽", "晨光瑜伽的全景视频。", "导演：导演1", "主演：演员1A, 演员1B"),
            (Text(Detail + "/Title"), Text(Detail + "/Desc"), Text(Detail + "/Director"), Text(Detail + "/Actors")));
        Assert.Equal(Api + "img/101-thumb.png", Get<RawImage>(Detail + "/Cover").texture.name);
        // For this video the sd URL is kept in sd_url while the hd URL becomes the selected one,
        // so hd is the default pick.
        Assert.Equal((Media("1011", "sd"), Media("1011", "hd")), (ShiPinURL.sd_url, ShiPinURL.xuanzhong_url));
    }

    [Fact]
    public void Job07_VideoDetailFromHome()
    {
        Scene("Card");
        Wait(1);
        Click(Home + "/ZuiXin4");
        Wait(1.5f);
        Assert.Equal("星空露营", Text(Detail + "/Title"));
        Assert.Equal(Api + "img/110-thumb.png", Get<RawImage>(Detail + "/Cover").texture.name);
        // Across these tests qingxidu is 0 for SD, 1 for HD and 2 for UHD; here HD is chosen and
        // its toggle is on.
        Assert.Equal((Media("1101", "hd"), 1), (ShiPinURL.xuanzhong_url, ShiPinURL.qingxidu));
        Assert.True(Get<Toggle>(Detail + "/HD").isOn);
        // WeiHuanCun shown and YiHuanCun hidden mark a video that is not yet cached.
        Assert.True(Active(Detail + "/WeiHuanCun"));
        Assert.False(Active(Detail + "/YiHuanCun"));
    }

    [Fact]
    public void Job08_QualityChoice()
    {
        Scene("Card");
        Store(6, 3);
        Wait(1);
        Click(Home + "/ZuiXin8");
        Wait(1.5f);
        Click(Detail + "/UHD");
        // UHD, which is not stored locally, keeps the remote URL with qingxidu 2 and leaves
        // Download enabled.
        Assert.Equal((Media("1061", "uhd"), 2), (ShiPinURL.xuanzhong_url, ShiPinURL.qingxidu));
        Assert.False(Get<Toggle>(Detail + "/HD").isOn);
        Assert.True(Get<Button>(Detail + "/Download").enabled);
        Click(Detail + "/SD");
        // SD instead resolves to the cached file v5.mp4 in cacheDir, so the detail shows YiHuanCun
        // and disables Download.
        Assert.Equal((Path.Combine(UnityTools.cacheDir, "v5.mp4"), 0), (ShiPinURL.xuanzhong_url, ShiPinURL.qingxidu));
        Assert.True(Active(Detail + "/YiHuanCun"));
        Assert.False(Get<Button>(Detail + "/Download").enabled);
    }

    [Fact]
    public void Job09_PlayOpensTheSceneOfTheType()
    {
        // Each pair maps a home slot to the scene its video type must open; Card is loaded again
        // every round because Play leaves it.
        foreach ((string slot, string scene) in new[] { ("ZuiXin4", "02-player"), ("ZuiXin3", "NBAPlayer"), ("ZuiXin2", "CatPlayer") })
        {
            Scene("Card");
            Wait(1);
            Click(Home + "/" + slot);
            Wait(1.5f);
            Click(Detail + "/Play");
            Assert.Equal(scene, Application.loadedLevelName);
            // Content must carry the chosen and hd URLs into the player scene.
            Assert.Equal(ShiPinURL.xuanzhong_url, Content.currentURL);
            Assert.Equal(ShiPinURL.hd_url, Content.hdURL);
        }
    }

    [Fact]
    public void Job10_Download()
    {
        Scene("Card");
        Wait(1);
        Click(Home + "/ZuiXin4");
        Wait(1.5f);
        Click(Detail + "/Download");
        // The detail switches to YiHuanCun at once, while the finished state and the file
        // 1101_hd.mp4 are only checked after waiting.
        Assert.True(Active(Detail + "/YiHuanCun"));
        Assert.False(Get<Button>(Detail + "/Download").enabled);
        Click(Detail + "/Back");
        Wait(0.6f);
        Click(Home + "/HuanCunBtn");
        Wait(1.5f);
        Assert.StartsWith("下载完成", Text(Saved + "/Item0/State"));
        Assert.Equal("星空露营", Text(Saved + "/Item0/Title"));
        Assert.True(Active(Saved + "/Item0/Play"));
        Assert.True(File.Exists(Path.Combine(UnityTools.cacheDir, "1101_hd.mp4")));
    }

    [Fact]
    public void Job11_DownloadsPanel()
    {
        Scene("Card");
        string[] urls = Store(13, 3);
        Click(Home + "/HuanCunBtn");
        Wait(0.6f);
        Assert.False(Active(Home));
        // With 13 stored entries, t11 sits in Item11 of page 1, so a page holds twelve; page 2
        // then shows t12 in Item0 and hides Item1's cover.
        Assert.Equal(("第1页", "t11"), (Text(Saved + "/Page"), Text(Saved + "/Item11/Title")));
        Click(Saved + "/Next");
        Assert.Equal(("第2页", "t12"), (Text(Saved + "/Page"), Text(Saved + "/Item0/Title")));
        Assert.False(Active(Saved + "/Item1/Cover"));
        Click(Saved + "/Previous");
        Assert.Equal("第1页", Text(Saved + "/Page"));
        // Escape must close the downloads panel and bring Home back.
        Host.Command("key Escape");
        Wait(0.6f);
        Assert.True(Active(Home));
        Assert.False(Active(Saved));
        Click(Home + "/HuanCunBtn");
        Click(Saved + "/Item1/Play");
        Wait(0.1f);
        Assert.Equal("02-player", Application.loadedLevelName);
        // A stored entry plays its local file, here v1.mp4 from cacheDir, in 02-player.
        Assert.Equal(Path.Combine(UnityTools.cacheDir, "v1.mp4"), Player.url);
    }

    [Fact]
    public void Job11_PauseAndResume()
    {
        Scene("Card");
        string url = Store(1, 4)[0];
        Click(Home + "/HuanCunBtn");
        // The stored entry starts out showing Resume, not Pause.
        Assert.True(Active(Saved + "/Item0/Resume"));
        Click(Saved + "/Item0/Resume");
        Wait(0.1f);
        Assert.True(Active(Saved + "/Item0/Pause"));
        Click(Saved + "/Item0/Pause");
        Wait(0.1f);
        // The expected text is built from the "pecent" value in the local cache after pausing, so
        // the panel must show that same saved percentage.
        Assert.Equal("已下载：" + UnityTools.getLocalCatch("").Split("\"pecent\":")[1].Split(',')[0] + "%", Text(Saved + "/Item0/State"));
        Click(Saved + "/Item0/Resume");
        Wait(1.5f);
        Assert.Equal("下载完成！", Text(Saved + "/Item0/State"));
        // After completion, the Resume button's XiazaiUrl still holds the stored URL.
        Assert.Equal(url, Get<XiazaiUrl>(Saved + "/Item0/Resume").url);
    }

    [Fact]
    public void Job12_BackInTheMenu()
    {
        Scene("Card");
        Click(Home + "/PinDao0");
        Wait(0.6f);
        // Escape on a channel list returns to Home and hides the list.
        Host.Command("key Escape");
        Wait(0.6f);
        Assert.True(Active(Home));
        Assert.False(Active(List));
        Click(Home + "/PinDao0");
        Wait(1);
        Click(List + "/Tag1");
        Wait(1);
        Click(List + "/Item0");
        Wait(1);
        Click(Detail + "/Back");
        Wait(1);
        Assert.True(Active(List));
        Assert.False(Active(Detail));
        // Back from a detail returns to the list it came from, still showing the Tag1 items (111
        // first).
        Assert.Equal("111", Get<JieMuJi>(List + "/Item0").id);
        Click(List + "/Back");
        Wait(1);
        Click(Home + "/ZuiXin0");
        Wait(0.6f);
        // Escape from a detail opened on Home goes back to Home, not to a list.
        Host.Command("key Escape");
        Wait(0.6f);
        Assert.True(Active(Home));
        Assert.False(Active(Detail));
    }

    [Fact]
    public void Job13_SamePanelAfterPlaying()
    {
        Scene("Card");
        Click(Home + "/PinDao0");
        Wait(1);
        Click(List + "/Item1");
        Wait(1.5f);
        Click(Detail + "/Play");
        Click("PlayerUI/Back");
        Assert.Equal("Card", Application.loadedLevelName);
        Wait(1.5f);
        // Back from the player must reopen Card on that same detail, at local position zero,
        // rather than on Home.
        Assert.True(Active(Detail));
        Assert.False(Active(Home));
        Assert.Equal(Vector3Zero, Go(Detail).transform.localPosition);
        Assert.Equal("海边漫步", Text(Detail + "/Title"));
        Click(Detail + "/Back");
        Wait(0.6f);
        Click(List + "/Back");
        Wait(1);
        Click(Home + "/ZuiXin4");
        Wait(1.5f);
        Click(Detail + "/Play");
        Click("PlayerUI/Back");
        Wait(1.5f);
        // The second round checks the detail comes back with the HD toggle still set, not only the
        // title.
        Assert.Equal(("星空露营", true), (Text(Detail + "/Title"), Get<Toggle>(Detail + "/HD").isOn));
    }
    /// <summary>
    /// Vector3 has no Equals override, so Assert.Equal compares it field by field through the
    /// default struct equality.
    /// </summary>
    static readonly Vector3 Vector3Zero = new Vector3(0, 0, 0);

    [Fact]
    public void Job14_Exit()
    {
        Scene("Card");
        // Escape on Home ends the app: UnityTools.finished is set and Application.Quit marks
        // UnityHost.quit.
        Host.Command("key Escape");
        Assert.True(UnityTools.finished);
        Assert.True(UnityHost.quit);
    }

    [Fact]
    public void Job15_Player360()
    {
        Play("02-player", "1101");
        Wait(1.1f);
        // The clip lasts 20000 ms, shown as 00:20; after 1.1 s the past time reads 00:01 and the
        // slider value is the position divided by 20000.
        Assert.Equal(("00:20", "00:01"), (Text("PlayerUI/TotalTime"), Text("PlayerUI/PastTime")));
        Assert.Equal(Player.GetSeekPosition() / 20000f, Get<Slider>("PlayerUI/Progress").value);
        Assert.False(Active("Loading/Ready"));
        Click("PlayerUI/Play");
        Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED, Player.GetCurrentState());
        Assert.Equal("play", Get<Image>("PlayerUI/Play").sprite.name);
        Click("PlayerUI/VolUp");
        Assert.Equal(0.4f, Player.volume, 3);
        Click("PlayerUI/VolDown");
        Click("PlayerUI/VolDown");
        // Two VolDown clicks take 0.4 to 0.2, so each step is 0.1.
        Assert.Equal(0.2f, Player.volume, 3);
        Click("PlayerUI/Seek", 0.5f);
        // Seek takes a fraction of the clip: 0.5 of 20000 ms gives 10000, while 0.95 instead
        // leaves the player for Card.
        Assert.Equal(10000, Player.GetSeekPosition());
        Click("PlayerUI/Seek", 0.95f);
        Assert.Equal("Card", Application.loadedLevelName);
    }

    [Fact]
    public void Job16_ViewModes()
    {
        Play("02-player", "1101", 2);
        Wait(0.1f);
        Assert.True(Get<Cardboard>("VRCamera").VRModeEnabled);
        Click("VRMode/ToNormal");
        Assert.False(Get<Cardboard>("VRCamera").VRModeEnabled);
        Assert.False(Active("VRMode"));
        // Starting with 2 shows 超清 on the Definition label, the same index 2 that means UHD on the
        // detail page.
        Assert.Equal("超清", Text("NormalMode/Bottom/Definition"));
        Click("NormalMode/Bottom/Mode");
        Assert.False(Get<CardboardHead>("VRCamera/Head").trackRotation);
        Assert.Equal("gyroscope", Get<Image>("NormalMode/Bottom/Mode").sprite.name);
        Click("NormalMode/Bottom/Mode");
        Assert.True(Get<CardboardHead>("VRCamera/Head").trackRotation);
        // Switching the mode twice restores trackRotation, and the asserts expect StereoController
        // to have updated once.
        Assert.Equal(1, Get<StereoController>("VRCamera/Head").updates);
        Host.Command("tap");
        Wait(0.6f);
        // A tap must slide the top bar up to 800 and the bottom bar down to -800 within 0.6 s.
        Assert.Equal(800, Go("NormalMode/Top").transform.localPosition.y, 1);
        Assert.Equal(-800, Go("NormalMode/Bottom").transform.localPosition.y, 1);
        Click("NormalMode/Bottom/ToVR");
        Click("VRMode/Mode");
        Assert.Equal("gyroscope", Get<Image>("VRMode/Mode").sprite.name);
    }

    [Fact]
    public void Job17_CameraControl()
    {
        Play("02-player", "1101");
        Host.Command("key RightArrow 10");
        // RightArrow with a count of 10 is expected to turn the camera 15 degrees in yaw.
        Assert.Equal(15, Go("VRCamera").transform.rotation.eulerAngles.y, 2);
        Host.Command("key UpArrow 2");
        Host.Command("drag 1 0.5");
        // The pitch is expected negative because Quaternion keeps its angles unwrapped; Near
        // allows 0.01 on both values.
        Assert.Equal((20f, -2.64f), (Go("VRCamera").transform.rotation.eulerAngles.y, Go("VRCamera").transform.rotation.eulerAngles.x), new Near());
        Host.Command("key LeftControl");
        Host.Command("key Submit");
        Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED, Player.GetCurrentState());
        Host.Command("key Escape");
        Assert.Equal("Card", Application.loadedLevelName);
    }

    class Near : System.Collections.Generic.IEqualityComparer<(float, float)>
    {
        /// <summary>
        /// GetHashCode returns 0 for every value, so only Equals decides a match.
        /// </summary>
        public bool Equals((float, float) a, (float, float) b) { return System.Math.Abs(a.Item1 - b.Item1) < 0.01 && System.Math.Abs(a.Item2 - b.Item2) < 0.01; }
        public int GetHashCode((float, float) a) { return 0; }
    }

    [Fact]
    public void Job18_TouchView()
    {
        Play("CatPlayer", "1121");
        Host.Command("touch 30 0");
        // A touch drag of 30 pixels scales by 1280/1920 and 0.3: 30 × 0.667 × 0.3 gives 6 degrees
        // of yaw.
        Assert.Equal(30 * (1280f / 1920) * 0.3f, Go("Camera").transform.rotation.eulerAngles.y, 3);
        Host.Command("pinch 40");
        Assert.Equal(120, Get<Camera>("Camera").fieldOfView, 1);
        Host.Command("pinch 40");
        // A second pinch of 40 only reaches 130, and two pinches of -100 stop at 50, so the field
        // of view is held between 50 and 130.
        Assert.Equal(130, Get<Camera>("Camera").fieldOfView, 1);
        Host.Command("pinch -100");
        Host.Command("pinch -100");
        Assert.Equal(50, Get<Camera>("Camera").fieldOfView, 1);
    }

    [Fact]
    public void Job19_ControlPanel()
    {
        Play("02-player", "1101");
        Click("CtrlPanel/More");
        Wait(1);
        Assert.Equal(-35, Go("CtrlPanel/Panel").transform.localPosition.x, 1);
        Assert.False(Active("CtrlPanel/More"));
        Host.Command("send CtrlPanel CanTimer true");
        Wait(3.5f);
        // With CanTimer true the panel stays open at -35 after 3.5 s but is back at -240, with
        // More shown again, 1.2 s later.
        Assert.Equal(-35, Go("CtrlPanel/Panel").transform.localPosition.x, 1);
        Wait(1.2f);
        Assert.Equal(-240, Go("CtrlPanel/Panel").transform.localPosition.x, 1);
        Assert.True(Active("CtrlPanel/More"));
    }

    [Fact]
    public void Job20_NBACards()
    {
        Play("NBAPlayer", "1111");
        Assert.Equal(new[] { "card1", "card2", "card3" }, Enumerable.Range(0, 3).Select(i => Get<MeshRenderer>("NBA/Card" + i + "/Front").material.mainTexture.name));
        Host.Command("send Card0 OnSelected");
        Assert.True(Active("NBA/Card0/Effect"));
        Click("NBA/Card0/Back");
        Wait(1.1f);
        // Clicking a card's back turns it to 180 degrees of yaw within 1.1 s.
        Assert.Equal(180, Go("NBA/Card0").transform.rotation.eulerAngles.y, 1);
        Click("NBA/Card1/Front");
        Assert.True(Active("Screen"));
        Assert.Equal(Go("NBA/Card1").transform.position, Go("Screen").transform.position);
        // Choosing Card1 moves Screen to that card, greys Card0's back and leaves Card1's back
        // without a texture.
        Assert.Equal(("gray", null), (Get<MeshRenderer>("NBA/Card0/Back").material.mainTexture?.name, Get<MeshRenderer>("NBA/Card1/Back").material.mainTexture?.name));
        // Every BoxCollider in the scene must be disabled while the clip plays, so no other card
        // can be picked.
        Assert.All(UnityHost.Objects.SelectMany(o => o.GetComponents().OfType<BoxCollider>()), c => Assert.False(c.enabled));
        MediaPlayerCtrl screen = Get<MediaPlayerCtrl>("Screen");
        // Card1 plays clip2, one past its index.
        Assert.Equal(("NBA/clip2.mp4", MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING), (screen.url, screen.GetCurrentState()));
        Assert.False(Get<Button>("Replay").enabled);
        Wait(8.1f);
        // After 8.1 s the screen is gone and Replay is enabled, and Replay starts the same player
        // again.
        Assert.False(Active("Screen"));
        Assert.True(Get<Button>("Replay").enabled);
        Click("Replay");
        Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING, screen.GetCurrentState());
    }

    [Fact]
    public void Job21_CatSections()
    {
        Play("CatPlayer", "1121");
        Player.SeekTo(42990);
        Wait(0.1f);
        // Seeking to 42990 ms is expected to land between 13000 and 13100 ms one frame later, back
        // at a section start.
        Assert.InRange(Player.GetSeekPosition(), 13000, 13100);
        Click("Cat/Car");
        Wait(0.5f);
        // Car must move playback to about 73000 ms, and a seek to 106990 also returns to the 13000
        // range.
        Assert.InRange(Player.GetSeekPosition(), 73000, 73600);
        Player.SeekTo(106990);
        Wait(0.1f);
        Assert.InRange(Player.GetSeekPosition(), 13000, 13100);
        Click("Cat/Pen");
        Click("PlayerUI/Seek", 0.2f);
        Player.SeekTo(42990);
        Wait(0.1f);
        // After Pen and a seek to 0.2, a seek to 42990 still returns to the 13000 range.
        Assert.InRange(Player.GetSeekPosition(), 13000, 13100);
    }

    [Fact]
    public void Job22_PlayerCtrl()
    {
        Play("02-player", "1101");
        PlayerCtrl.instance.m_Play(Media("1121", "hd"));
        Wait(0.1f);
        // The 1121 clip lasts 160000 ms, which is 160 s or 2 min 40 s, shown here as hours,
        // minutes and seconds.
        Assert.Equal("00:02:40", PlayerCtrl.instance.getDurationString());
        PlayerCtrl.instance.m_Pause();
        Assert.Equal("PAUSED", PlayerCtrl.instance.m_PlayState());
        PlayerCtrl.instance.m_SeekTo(75000);
        // 75000 ms is 75 s, so 00:01:15.
        Assert.Equal("00:01:15", PlayerCtrl.instance.getSeekPositionString());
    }

    [Fact]
    public void Job23_DebugPanel()
    {
        Play("02-player", "1101");
        Wait(0.1f);
        Assert.Equal("长度-GetDuration(): 20000", Text("UITest/T1"));
        Assert.Equal("播放状态-GetCurrentState(): PLAYING", Text("UITest/T4"));
        int before = Player.GetSeekPosition();
        Click("UITest/Seek5s");
        Assert.Equal("当前播放长度-GetSeekPosition(): " + Player.GetSeekPosition(), Text("UITest/T2"));
        // Seek5s adds 5000 ms, with up to 100 ms more from playback, and T2 shows the new position
        // at once.
        Assert.InRange(Player.GetSeekPosition(), before + 5000, before + 5100);
        Click("UITest/Unload");
        Assert.Equal("播放状态-GetCurrentState(): NOT_READY", Text("UITest/T4"));
    }

    [Fact]
    public void Job24_SmallHelpers()
    {
        Play("02-player", "1101");
        Wait(0.1f);
        Assert.Equal("loading0", Get<MeshRenderer>("LoadingMesh").material.mainTexture.name);
        Wait(0.25f);
        // The loading mesh must change frames within 0.25 s.
        Assert.Equal("loading1", Get<MeshRenderer>("LoadingMesh").material.mainTexture.name);
        Scene("Card");
        Click(Home + "/XiaLa");
        Assert.True(Active(Home + "/XiaLa/Menu"));
        Click(Home + "/XiaLa/Menu/Close");
        Assert.False(Active(Home + "/XiaLa/Menu"));
        Wait(3.6f);
        // 3.6 s in, the title is mid-fade, so its red channel lies strictly between 0 and 1; 3 s
        // later the title is hidden.
        Assert.InRange(Get<Text>(Home + "/Title").color.r, 0.01f, 0.99f);
        Wait(3);
        Assert.False(Active(Home + "/Title"));
        // GUI.Label records its text in UnityHost, so the FPS label can be checked here.
        Assert.Contains("FPS:20", UnityHost.labels);
        Click(Home + "/VR");
        Assert.Equal("Example05-Red+Mask+EmissivePlanet", Application.loadedLevelName);
    }
}
