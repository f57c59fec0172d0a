using LitJson;

/// <summary>
/// Plain data for one card, read by CardItem and NBAPlayerCtrl.
/// </summary>
public class Card
{
    /// <summary>
    /// 名称
    /// </summary>
    public string name;
    /// <summary>
    /// 图片
    /// </summary>
    public string image;
    /// <summary>
    /// 视频地址
    /// </summary>
    public string videoUrl;
    /// <summary>
    /// 视频开始时间
    /// </summary>
    public int startTime;
    /// <summary>
    /// 视频结束时间
    /// </summary>
    public int endTime;
}
