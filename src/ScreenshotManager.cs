using UnityEngine;

/// <summary>
/// Keeps the end-of-run screenshot for sharing. Nothing is rendered, so the picture is a blank
/// texture the size of the screen.
/// </summary>
public class ScreenshotManager : MonoBehaviour {

	public static ScreenshotManager Instance;

	private Texture2D m_Screenshot;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Captures the screen at the end of a run; sectionType and score are not drawn on it.
	/// </summary>
	public void TakeScreenshot(SectionType sectionType, int score)
	{
		m_Screenshot = new Texture2D(Screen.width, Screen.height);
	}

	/// <summary>
	/// The last screenshot taken; null before the first.
	/// </summary>
	public Texture2D GetTextureFromScreenshot()
	{
		return m_Screenshot;
	}
}
