/// <summary>
/// A video entry's id and optional title. ObjectStateCtrl keeps two for restoring pages.
/// </summary>
public class VideoInfo
{
    public string id;
    public string title;

    public VideoInfo(string id)
    {
        this.id = id;
    }

    public VideoInfo(string id, string title)
    {
        this.id = id;
        this.title = title;
    }
}
