/*
 * While the attached video plays, finds the subtitle for the current video time each frame and
 * writes its localized text to the main text. An optional background text gets a copy wrapped in a
 * translucent black highlight.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Video;

[RequireComponent(typeof(VideoPlayer))]
public class SubtitlePlayer : MonoBehaviour
{
	public SubtitleFile subtitles;
	public TextMeshPro textMeshPro;
	public TextMeshPro background;
	private SubtitleItem lastItem;
	private SubtitleItem currentItem;
	private VideoPlayer videoPlayer;

	private void Awake()
	{
		videoPlayer = GetComponent<VideoPlayer>();
	}

	private void OnEnable()
	{
		// With lastItem cleared, the first update after enabling always writes the text.
		lastItem = null;
		textMeshPro.text = "";
		if (background != null) background.text = "";
	}

	private void Update()
	{
		if (videoPlayer.isPlaying)
		{
			UpdateText();
		}
	}

	private void UpdateText()
	{
		currentItem = subtitles.GetItem((float)videoPlayer.time);
		// Text is rewritten only when the item changes, including to null between subtitles, which
		// clears both texts.
		if (currentItem != lastItem)
		{
			string text = "";
			if (currentItem != null)
			{
				text = Localization.GetText(currentItem.content);
			}

			textMeshPro.text = text;
			if (background != null)
			{
				text = text.Insert(0, "<mark=#00000088>");
				text += "</mark>";
				background.text = text;
			}

			lastItem = currentItem;
		}
	}
}
