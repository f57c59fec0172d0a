using UnityEngine;
using LitJson;

/// <summary>
/// NBA互动场景: gives each CardItem its card from Resources/NBA/cards.json, and plays the chosen
/// card's clip on the 2D screen placed at that card.
/// </summary>
public class NBAPlayerCtrl : MonoBehaviour {
	public static NBAPlayerCtrl instance;
	public CardItem[] cardItems;
	public Texture2D grayBack;//灰色背面
	public GameObject screen2D;//2D播放屏
	[HideInInspector]
	public Card selectedCard;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		TextAsset json = Resources.Load("NBA/cards") as TextAsset;
		Card[] cards = JsonMapper.ToObject<Card[]>(json.text);
		for (int i = 0; i < cardItems.Length && i < cards.Length; i++)
		{
			cardItems[i].card = cards[i];
			cardItems[i].gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Turns every card's colliders off, grays the other cards and plays card's clip at its place.
	/// </summary>
	public void PlayVideo(Transform cardTransform, Card card)
	{
		selectedCard = card;
		for (int i = 0; i < cardItems.Length; i++)
		{
			cardItems[i].DisableCollider();
			if (cardItems[i].card != card)
			{
				cardItems[i].SetGrayBack(grayBack);
			}
		}
		screen2D.transform.position = cardTransform.position;
		screen2D.SetActive(true);
	}
}
