/// <summary>
/// 视频类型: picks the player scene in HaiShiBoFang.
/// </summary>
public enum VideoType {
	Panorama,
	Panorama_Interaction,
	Panorama_3D_Interaction
}
