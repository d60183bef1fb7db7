// Stands in for the Etcetera Android plug-in (store rating prompt, e-mail composer): it remembers the last request.
public static class EtceteraAndroid
{
	// The last call's method name and arguments, for the host to read.
	public static string lastRequest;
	public static object[] lastArgs;

	static void Remember(string request, params object[] args)
	{
		lastRequest = request;
		lastArgs = args;
	}

	public static void resetAskForReview()
	{
		Remember("resetAskForReview");
	}

	public static void askForReviewNow(string title, string message, bool isAmazonAppStore)
	{
		Remember("askForReviewNow", title, message, isAmazonAppStore);
	}

	public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML)
	{
		Remember("showEmailComposer", toAddress, subject, text, isHTML);
	}
}
