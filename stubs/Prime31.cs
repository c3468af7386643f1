// Stand-in for the Prime31 social plug-ins: no Facebook or Twitter, the dialogs and the post are printed.
using System.Collections.Generic;
using UnityEngine;

namespace Prime31 {
	public static class FacebookCombo {
		public static void showFacebookShareDialog (Dictionary<string, object> parameters) {
			foreach (KeyValuePair<string, object> parameter in parameters)
				MonoBehaviour.print ("facebook share " + parameter.Key + ": " + parameter.Value);
		}
	}

	public static class TwitterCombo {
		public static void init (string consumerKey, string consumerSecret) { }
		public static void showLoginDialog () { MonoBehaviour.print ("twitter login"); }
		public static void postStatusUpdate (string status) { MonoBehaviour.print ("twitter post: " + status); }
	}
}
