// Stand-in for the LeanTween plug-in: the ease curves the game uses (linear is LeanTween's default).
public enum LeanTweenType
{
	linear,
	easeInCubic,
	easeOutCubic,
	easeInOutCubic,
	easeInOutCirc,
	easeOutBounce
}
