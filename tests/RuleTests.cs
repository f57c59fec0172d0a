/*
 * Drives the card, player, glasses and cat scenes through the Run helpers and asserts on what the
 * UI and shared statics show after clicks and waits. Each test starts from Reset in the
 * constructor, so the settings statics and the cache directory are fresh. Most tests then load a
 * scene with Scene or Play, seed a download store with Store, click by hierarchy path and call
 * Wait so the scene can advance before Active, Text or component fields are read.
 */
using System.IO;
using System.Linq;
using com.galrinex.vr.tools;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Run;

/// <summary>The rules, branches and error paths the jobs rest on.</summary>
public class RuleTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so Reset runs before every test and every test
    /// gets a new empty cache directory.
    /// </summary>
    public RuleTests() { Reset(); }

    /// <summary>
    /// If the detail panel is still open from an earlier call, Back is clicked first so the home
    /// slot can be reached; the waits let the scene advance before the next click or read.
    /// </summary>
    static void OpenFromHome(string slot)
    {
        if (Active(Detail)) { Click(Detail + "/Back"); Wait(0.6f); }
        Click(Home + "/" + slot);
        Wait(1.5f);
    }

    /// <summary>
    /// Returns the selected quality index, whether each of the SD, HD and UHD toggles is visible,
    /// and the names of the visible toggles that are on, joined together; a hidden or unchecked
    /// toggle adds an empty string, so (1, true, true, true, "HD") means index 1, all three shown
    /// and only HD checked.
    /// </summary>
    static (int, bool, bool, bool, string) Choice()
    {
        return (ShiPinURL.qingxidu, Active(Detail + "/SD"), Active(Detail + "/HD"), Active(Detail + "/UHD"),
            string.Join("", new[] { "SD", "HD", "UHD" }.Select(q => Active(Detail + "/" + q) && Get<Toggle>(Detail + "/" + q).isOn ? q : "")));
    }

    [Fact]
    public void BoFangChoosesTheDefaultQuality()
    {
        Scene("Card");
        // One stored entry in state 3, for video 1011; its sd URL is kept so it can be compared
        // with sd_url later.
        string saved = Store(1, 3)[0];
        Wait(1);
        OpenFromHome("ZuiXin2");
        Assert.Equal((1, true, true, true, "HD"), Choice());
        OpenFromHome("ZuiXin1");
        Assert.Equal((0, true, false, true, "SD"), Choice());
        Assert.Equal(Media("1131", "sd"), ShiPinURL.xuanzhong_url);
        OpenFromHome("ZuiXin0");
        Assert.Equal((1, false, true, false, "HD"), Choice());
        // With testPhone set, the slot that chose HD above now chooses SD.
        UnityTools.testPhone = true;
        OpenFromHome("ZuiXin2");
        Assert.Equal((0, true, false, true, "SD"), Choice());
        Click(Detail + "/Back");
        Wait(0.6f);
        Click(Home + "/PinDao0");
        Wait(1);
        Click(List + "/Item2");
        Wait(1.5f);
        Assert.Equal((2, false, false, true, "UHD"), Choice());
        Assert.True(Active(Detail + "/WeiHuanCun"));
        Click(Detail + "/Back");
        Wait(1);
        // Item0 of channel 0 is video 1011, the stored entry, so the selected URL becomes the
        // local file v0.mp4 written by Store and Download is disabled.
        Click(List + "/Item0");
        Wait(1.5f);
        Assert.Equal(Path.Combine(UnityTools.cacheDir, "v0.mp4"), ShiPinURL.xuanzhong_url);
        Assert.Equal(saved, ShiPinURL.sd_url);
        Assert.True(Active(Detail + "/YiHuanCun"));
        Assert.False(Get<Button>(Detail + "/Download").enabled);
    }

    [Fact]
    public void NotFoundLeavesThePanelAsItWas()
    {
        Scene("Card");
        Click(Home + "/PinDao0");
        Wait(1);
        Click(List + "/Item0");
        Wait(1.5f);
        // Points the detail at an unknown set id and the item at vid 0, then requests both again;
        // after the wait the title, director and hd URL from the first load must be unchanged.
        XiangQing_Json detail = Get<XiangQing_Json>(Detail);
        detail.videoset_id = "999";
        detail.QingQiuShuJu();
        Get<XiangQing_Id>(Detail + "/Item0").vid = "0";
        Get<BoFang>(Detail + "/Item0").QingQiuShuJu(Go(Detail + "/Item0"));
        Wait(1);
        Assert.Equal(("晨光瑜伽", "导演：导演1"), (Text(Detail + "/Title"), Text(Detail + "/Director")));
        Assert.Equal(Media("1011", "hd"), ShiPinURL.hd_url);
    }

    [Fact]
    public void DetailWithAnEmptyDirectorClearsDirectorAndActors()
    {
        Scene("Card");
        Click(Home + "/PinDao2");
        Wait(1);
        Click(List + "/Item0");
        Wait(1.5f);
        Assert.Equal(("猫咪之家", null, null), (Text(Detail + "/Title"), Text(Detail + "/Director"), Text(Detail + "/Actors")));
    }

    [Fact]
    public void DownloadsPanelPagesAndStates()
    {
        Scene("Card");
        // States cycle through 3, 1, 2, 4, 0, so entry 5 is in state 3 again and entry 12 is in
        // state 2.
        string[] urls = Store(14, 3, 1, 2, 4, 0);
        Click(Home + "/HuanCunBtn");
        Wait(0.5f);
        // Joins an item's state text with its visible buttons, in the order Resume, Pause, Play,
        // Cover.
        string Shown(int i) { return Text(Saved + "/Item" + i + "/State") + "|" + string.Join(",", new[] { "Resume", "Pause", "Play", "Cover" }.Where(c => Active(Saved + "/Item" + i + "/" + c))); }
        Assert.Equal(new[] { "下载完成|Play", "已下载：40%  8k/s|Pause,Cover", "已下载：40%  8k/s|Resume,Cover", "已下载：40%|Resume,Cover", "|" }, Enumerable.Range(0, 5).Select(Shown));
        Click(Saved + "/Next");
        // With 14 entries, page 2 holds entries 12 and 13, so t13 sits in Item1 and Item5 has no
        // title.
        Assert.Equal(("第2页", "t13", null), (Text(Saved + "/Page"), Text(Saved + "/Item1/Title"), Text(Saved + "/Item5/Title")));
        // A progress message for entry 5, which is on page 1, must leave the page 2 items as they
        // were.
        Host.Command("send HuanCunYe ShuaXin " + urls[5] + "H_U_3D1H_U_3D29H_U_3D5");
        Assert.Equal(new[] { "已下载：40%  8k/s|Resume,Cover", "|" }, new[] { 0, 5 }.Select(Shown));
        Assert.Equal("start", Get<RawImage>(Saved + "/Item2/Image").texture.name);
        // Next on the last page and Previous on the first page do not move the page.
        Click(Saved + "/Next");
        Click(Saved + "/Next");
        Assert.Equal("第2页", Text(Saved + "/Page"));
        Click(Saved + "/Previous");
        Click(Saved + "/Previous");
        Assert.Equal(("第1页", "t0"), (Text(Saved + "/Page"), Text(Saved + "/Item0/Title")));
        // A new directory with exactly 12 entries fills one page, so Next stays on page 1 and t11
        // is in Item11.
        UnityTools.cacheDir += "-12";
        Store(12, 3);
        Click(Saved + "/Next");
        Assert.Equal(("第1页", "t11"), (Text(Saved + "/Page"), Text(Saved + "/Item11/Title")));
        UnityTools.cacheDir += "-0";
        Store(0);
        Host.Command("send HuanCunYe HuanCunYe");
        Assert.Equal("第1页", Text(Saved + "/Page"));
    }

    [Fact]
    public void ProgressFindsTheSlotByUrl()
    {
        Scene("Card");
        // All three entries start in state 4, which shows the percentage without a speed.
        string[] urls = Store(3, 4);
        Click(Home + "/HuanCunBtn");
        Host.Command("send HuanCunYe ShuaXin " + urls[2] + "H_U_3D1H_U_3D55H_U_3D12");
        Assert.Equal(("已下载：40%", "已下载：55%  12k/s"), (Text(Saved + "/Item0/State"), Text(Saved + "/Item2/State")));
        Assert.True(Active(Saved + "/Item2/Pause"));
        Host.Command("send HuanCunYe ShuaXin " + urls[1] + "H_U_3D3H_U_3D100H_U_3D12");
        Assert.Equal("下载完成！", Text(Saved + "/Item1/State"));
        Assert.True(Active(Saved + "/Item1/Play"));
        Host.Command("send HuanCunYe ShuaXin " + urls[2] + "H_U_3D2H_U_3D55H_U_3D0");
        Assert.True(Active(Saved + "/Item2/Resume"));
        Assert.False(Active(Saved + "/Item2/Pause"));
        // This URL is not in the store, so no item changes and Item2 keeps the zero speed from the
        // message before.
        Host.Command("send HuanCunYe ShuaXin " + Media("1131", "sd") + "H_U_3D1H_U_3D29H_U_3D5");
        Assert.Equal("已下载：55%  0k/s", Text(Saved + "/Item2/State"));
        Assert.False(Active(Saved + "/Item2/Pause"));
    }

    [Fact]
    public void PanelIsRestoredAfterASceneLoad()
    {
        Scene("Card");
        Store(2, 3);
        Click(Home + "/HuanCunBtn");
        Wait(0.6f);
        // Playing an item and coming back must reopen Card with the download panel open on the
        // same page and the home panel hidden.
        Click(Saved + "/Item1/Play");
        Click("PlayerUI/Back");
        Wait(0.1f);
        Assert.Equal(("Card", true, false), (Application.loadedLevelName, Active(Saved), Active(Home)));
        Assert.Equal(("t1", "第1页"), (Text(Saved + "/Item1/Title"), Text(Saved + "/Page")));
        Assert.True(ObjectStateCtrl.Instance.IsEmpty());
        Click(Saved + "/Back");
        Wait(0.6f);
        Click(Home + "/PinDao1");
        Wait(0.6f);
        Application.LoadLevel("Card");
        Host.Frames(1);
        Wait(1);
        Assert.Equal((true, false), (Active(List), Active(Home)));
        Assert.Equal("111", Get<JieMuJi>(List + "/Item0").id);
    }

    [Fact]
    public void TimeTexts()
    {
        string hour = Path.Combine(UnityTools.cacheDir, "hour.mp4");
        Directory.CreateDirectory(UnityTools.cacheDir);
        // A placeholder media file whose duration, read as milliseconds, is 3725000, which is 1
        // hour, 2 minutes and 5 seconds.
        File.WriteAllText(hour, "duration=3725000 width=1920 height=1080\n");
        Content.currentURL = hour;
        Scene("02-player");
        Wait(0.1f);
        // The TotalTime label and PlayerControl drop the hour, giving 02:05, while PlayerCtrl
        // gives 01:02:05; seeking to 3661000 likewise gives 01:01 and 01:01:01.
        Assert.Equal("02:05", Text("PlayerUI/TotalTime"));
        Assert.Equal("01:02:05", PlayerCtrl.instance.getDurationString());
        Assert.Equal("02:05", PlayerControl.instance.getDurationString());
        PlayerControl.instance.m_SeekTo(3661000);
        Assert.Equal(("01:01", "01:01:01"), (PlayerControl.instance.getSeekPositionString(), PlayerCtrl.instance.getSeekPositionString()));
    }

    [Fact]
    public void PlayerSwitchesQualityAndLeavesAtTheEnd()
    {
        Play("02-player", "1101");
        Wait(0.5f);
        Click("PlayerUI/SD");
        // Clicking SD while SD is already current keeps the playback position.
        Assert.True(Player.GetSeekPosition() > 0);
        Click("PlayerUI/UHD");
        // Switching to UHD loads the uhd URL, sets currentDefi to 2 and starts again from position
        // 0.
        Assert.Equal((Media("1101", "uhd"), 2, 0), (Player.url, Content.currentDefi, Player.GetSeekPosition()));
        // With targetSceneID 4, seeking to 0.9 sets UnityHost.quit while the player scene stays
        // loaded.
        Content.targetSceneID = 4;
        Click("PlayerUI/Seek", 0.9f);
        Assert.True(UnityHost.quit);
        Assert.Equal("02-player", Application.loadedLevelName);
        (Content.currentURL, Content.targetSceneID) = (Api + "media/0_sd.mp4", 0);
        Scene("02-player");
        Wait(0.1f);
        Assert.Equal("02-player", Application.loadedLevelName);
        Assert.Equal((true, false), (Active("Loading/Error"), Active("Loading/Ready")));
    }

    [Fact]
    public void GlassesLauncherWithOtherValues()
    {
        // An empty glasses value keeps the Glasses scene loaded, while "3" moves on to Card.
        UnityTools.glasses = "";
        Scene("Glasses");
        Wait(0.1f);
        Assert.Equal("Glasses", Application.loadedLevelName);
        UnityTools.glasses = "3";
        Scene("Glasses");
        Assert.Equal("Card", Application.loadedLevelName);
    }

    [Fact]
    public void EachCatSectionPlaysToItsEndAndReturnsToTheMenu()
    {
        Play("CatPlayer", "1121");
        // Section k runs from nodes[k] to nodes[k + 1] and nodes[0] is the menu position; for k =
        // 1, Pen starts near 43000, a seek to 72700 stays inside the section, and after the end
        // playback returns to between 13000 and 13300.
        int[] nodes = { 13000, 43000, 73000, 107000, 127000, 155000 };
        string[] buttons = { "Pen", "Car", "Tools", "Dogs" };
        for (int k = 1; k <= 4; k++)
        {
            Click("Cat/" + buttons[k - 1]);
            Wait(0.2f);
            Assert.InRange(Player.GetSeekPosition(), nodes[k], nodes[k] + 400);
            Player.SeekTo(nodes[k + 1] - 300);
            Wait(0.1f);
            Assert.InRange(Player.GetSeekPosition(), nodes[k + 1] - 300, nodes[k + 1]);
            Wait(0.3f);
            Assert.InRange(Player.GetSeekPosition(), nodes[0], nodes[0] + 300);
        }
    }
}
