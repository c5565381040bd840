/*
 * Initializes Unity Ads once on Awake, picking the game id for the running platform and passing
 * itself as the listener. The SDK then calls back OnInitializationComplete or
 * OnInitializationFailed, and both only log the outcome.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsInitializer : MonoBehaviour, IUnityAdsInitializationListener
{
    [SerializeField] string _androidGameId;
    [SerializeField] string _iOsGameId;
    [SerializeField] bool _testMode = true;
    private string _gameId;
    public GameObject rewardBtn;

    void Awake()
    {
        InitializeAds();
    }

    public void InitializeAds()
    {
        // Any platform other than the iPhone player, including the editor and desktop builds, uses
        // the Android id.
        _gameId = (Application.platform == RuntimePlatform.IPhonePlayer)
            ? _iOsGameId
            : _androidGameId;
        Advertisement.Initialize(_gameId, _testMode, this);
    }


    public void OnInitializationComplete()
    {
        Debug.Log("Unity Ads initialization complete.");
    }

    public void OnInitializationFailed(UnityAdsInitializationError error, string message)
    {
        Debug.Log($"Unity Ads Initialization Failed: {error.ToString()} - {message}");        
    }
}
