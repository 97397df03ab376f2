// Stand-in for the ad plug-in's GADBannerSize: the banner sizes src/ asks for.
public enum GADBannerSize
{
	BANNER,
	LARGE_BANNER,
}
