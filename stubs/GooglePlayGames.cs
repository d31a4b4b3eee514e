// Plain stand-in for the Google Play Games plugin API as called by src/ (not the SDK): sign-in
// is local and always succeeds, and saved games are files in a folder on this machine
// (CLOUD_SAVE_PATH, default <persistentDataPath>/cloud), one file per save name.
using System;
using System.IO;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        private static PlayGamesPlatform instance;
        private readonly LocalUser user = new LocalUser();
        private readonly ISavedGameClient savedGameClient = new FolderSavedGameClient();

        private PlayGamesPlatform()
        {
        }

        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance
        {
            get { return instance ?? (instance = new PlayGamesPlatform()); }
        }

        public ILocalUser localUser
        {
            get { return user; }
        }

        public ISavedGameClient SavedGame
        {
            get { return savedGameClient; }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            Debug.Log("Play Games initialized");
        }

        /// <summary>Makes the instance the active social platform (Social.Active) and returns it.</summary>
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        /// <summary>Signs in the local player and answers true.</summary>
        public void Authenticate(Action<bool> callback, bool silent)
        {
            user.authenticated = true;
            Debug.Log("Play Games: signed in as " + user.userName);
            if (callback != null)
            {
                callback(true);
            }
        }

        public void SignOut()
        {
            user.authenticated = false;
            Debug.Log("Play Games: signed out");
        }

        public void ReportProgress(string achievementId, double progress, Action<bool> callback)
        {
            Debug.Log("Play Games: achievement " + achievementId + " at " + progress + "%");
            if (callback != null)
            {
                callback(true);
            }
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("Play Games: achievements UI shown");
        }

        private sealed class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }

            public string userName
            {
                get { return "Local Player"; }
            }
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum DataSource
    {
        ReadCacheOrNetwork
    }

    public enum ConflictResolutionStrategy
    {
        UseLongestPlaytime
    }

    public struct PlayGamesClientConfiguration
    {
        public class Builder
        {
            public Builder EnableSavedGames()
            {
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus
    {
        Success
    }

    public enum SelectUIStatus
    {
        SavedGameSelected
    }

    public interface ISavedGameMetadata
    {
        /// <summary>The save's name.</summary>
        string Filename { get; }

        /// <summary>Shown to the player; here the save's name, as no update sets a description.</summary>
        string Description { get; }
    }

    public struct SavedGameMetadataUpdate
    {
        public struct Builder
        {
            /// <summary>Kept by nothing here: these saves have no conflicts to settle.</summary>
            public Builder WithUpdatedPlayedTime(TimeSpan newPlayedTime)
            {
                return this;
            }

            public SavedGameMetadataUpdate Build()
            {
                return new SavedGameMetadataUpdate();
            }
        }
    }

    public interface ISavedGameClient
    {
        void OpenWithAutomaticConflictResolution(string filename, DataSource source,
            ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);

        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

        void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI,
            Action<SelectUIStatus, ISavedGameMetadata> callback);
    }

    /// <summary>
    /// Keeps each named save's bytes in a file of that name in the folder named by CLOUD_SAVE_PATH
    /// (default: Path.Combine(Application.persistentDataPath, "cloud")). Every callback answers at once.
    /// </summary>
    internal sealed class FolderSavedGameClient : ISavedGameClient
    {
        private static string Folder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("CLOUD_SAVE_PATH");
                return string.IsNullOrEmpty(folder) ? Path.Combine(Application.persistentDataPath, "cloud") : folder;
            }
        }

        public void OpenWithAutomaticConflictResolution(string filename, DataSource source,
            ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            callback(SavedGameRequestStatus.Success, new Metadata(filename));
        }

        /// <summary>Answers null data when the save has never been written.</summary>
        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            string path = Path.Combine(Folder, metadata.Filename);
            completedCallback(SavedGameRequestStatus.Success, File.Exists(path) ? File.ReadAllBytes(path) : null);
        }

        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllBytes(Path.Combine(Folder, metadata.Filename), updatedBinaryData);
            callback(SavedGameRequestStatus.Success, metadata);
        }

        /// <summary>Picks the save named by uiTitle.</summary>
        public void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI,
            Action<SelectUIStatus, ISavedGameMetadata> callback)
        {
            Debug.Log("Saved game picker: selected '" + uiTitle + "'");
            callback(SelectUIStatus.SavedGameSelected, new Metadata(uiTitle));
        }

        private sealed class Metadata : ISavedGameMetadata
        {
            public Metadata(string filename)
            {
                Filename = filename;
            }

            public string Filename { get; }

            public string Description
            {
                get { return Filename; }
            }
        }
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>Placeholder so that `using GooglePlayGames.BasicApi.Multiplayer;` compiles; src/ uses nothing from it.</summary>
    internal static class NamespacePlaceholder
    {
    }
}
