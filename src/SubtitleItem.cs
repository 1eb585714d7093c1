/// <summary>
/// One subtitle: its localization key and the time range it covers.
/// </summary>
[System.Serializable]
public class SubtitleItem
{
	public MinMax duration;
	public string content;
}
