// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad service; Initialize only checks that a game id is given.
namespace UnityEngine.Advertisements {
	public enum UnityAdsInitializationError { INVALID_ARGUMENT }

	public interface IUnityAdsInitializationListener {
		void OnInitializationComplete();
		void OnInitializationFailed(UnityAdsInitializationError error, string message);
	}

	public static class Advertisement {
		public static void Initialize(string gameId, bool testMode, IUnityAdsInitializationListener initializationListener){
			if (string.IsNullOrEmpty(gameId)){
				initializationListener.OnInitializationFailed(UnityAdsInitializationError.INVALID_ARGUMENT, "the game id is empty");
			}else{
				initializationListener.OnInitializationComplete();
			}
		}
	}
}
