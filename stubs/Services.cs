// Plain stand-ins for the outside services that the scripts call, which are not rebuilt:
// Photon (the game server), the ad service and the sign-in service (Social). No network is used.
using System;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;

/// <summary>Stand-in for Photon: this client is alone in its room unless a caller says otherwise.</summary>
public static class PhotonNetwork
{
    /// <summary>A setting of the stand-in: true for a client alone in its room.</summary>
    public static bool isMasterClient = true;
    public static bool automaticallySyncScene;
    public static void Disconnect() { }
    public static void LoadLevel(string levelName) => SceneManager.LoadScene(levelName);
}

/// <summary>Stand-in for the ad service: no ad is shown.</summary>
public class AdManager
{
    public static AdManager I { get; } = new AdManager();
    public void ShowBanner() { }
    public void HideBanner() { }
    public void GameOver() { }
}

namespace UnityEngine
{
    /// <summary>Stand-in for the sign-in service: the player is never signed in.</summary>
    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public void Authenticate(Action<bool> callback) => callback(false);
        }
        public static ILocalUser localUser { get; } = new LocalUser();
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }
}
