// Stand-in for Facebook sharing, a sign-in service that is not rebuilt here.
public class FacebookController {
	public static FacebookController instance = new FacebookController();
	public void FBShare() { System.Console.WriteLine("FbShare: sharing is not available here"); }
}
