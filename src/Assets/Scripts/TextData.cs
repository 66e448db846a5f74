/// <summary>
/// Localized string entry holding the font name and text for one key.
/// </summary>
public class TextData
{
	public string font;

	public string text;

	public TextData(string font, string text)
	{
		this.font = font;
		this.text = text;
	}
}
