// Stand-in for the MadserveAd SDK: a banner that DestroyBannerAd removes.
public class MadserveAd {
	static MadserveAd instance=new MadserveAd();
	public bool hasBanner=true;
	public static MadserveAd Instance() => instance;
	public void DestroyBannerAd() => this.hasBanner=false;
}
