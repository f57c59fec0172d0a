/*
 * Static values that carry the chosen URL, the per-definition URLs and the definition index into
 * the loaded scene.
 */
using UnityEngine;

public class Content {
	public static int targetSceneID;

	public static string currentURL = string.Empty;

	public static string sdURL=string.Empty;
	public static string hdURL=string.Empty;
	public static string udURL=string.Empty;
	public static int currentDefi;



}
