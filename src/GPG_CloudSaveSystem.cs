/*
 * Syncs the game's save with a Google Play Games saved-game slot. A coroutine calls CloudAutoSave
 * every 20 seconds, which saves only for a signed-in player with cash above zero. A save takes two
 * passes through SaveToCloud. The first only starts a read of the cloud copy, whose callback hands
 * the bytes to saveLoad and calls CloudLoadInfo before calling SaveToCloud again; the second
 * compares progress and opens the slot for writing. Loading opens the same slot with m_loading
 * set, and the shared SavedGameOpened callback uses m_saving and m_loading to choose between
 * committing saveLoad.byteData and reading into saveLoad.Load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine.UI;

public class GPG_CloudSaveSystem : MonoBehaviour
{

	public SaveLoad saveLoad;
	public Homebase homebase;
	public Prestige prestige;
	public Achievements achievements;
    public Text debugText;
    public GameObject debugPanel;

    /// <summary>
    /// The single slot name used for every open, read and write.
    /// </summary>
    private static string m_saveName = "game_save_name";
    private bool m_saving = false;
    public bool m_loading = false;
    /// <summary>
    /// Set while a save waits for its cloud read. Each failure path clears it, so the next
    /// SaveToCloud starts over with a fresh read.
    /// </summary>
    private bool m_saveAfterRead = false;

    public bool saveOverrideBool;
	public bool justCheckingLoadFileBool;

	public bool cloudProgressBehindCurrentBool;


    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("CloudAutoSaveFunction");
    }

    public IEnumerator CloudAutoSaveFunction()
    {
    	while(true)
		{
        	// The first autosave comes 20 seconds after Start, then one follows every 20 seconds.
        	yield return new WaitForSeconds(20f);
        	CloudAutoSave();
        }
    }


    public void CloudAutoSave()
    {
        if (PlayGamesPlatform.Instance.localUser.authenticated && homebase.cash > 0)
        {
            SaveToCloud();
        }
    }


    public void ReadFromCloud()
    {
    	// This path uses its own callbacks and ends in CloudLoadInfo, not Load (then in SaveToCloud
    	// when a save waits for this read).
    	m_saving = false;
        ((PlayGamesPlatform)Social.Active).SavedGame.OpenWithAutomaticConflictResolution(m_saveName,
            DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime, SavedGameOpenedForRead);
    }

    private void SavedGameOpenedForRead(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            ((PlayGamesPlatform)Social.Active).SavedGame.ReadBinaryData(game, SavedGameDataRead);
        }
        else
        {
            m_saveAfterRead = false;
            Debug.LogWarning("Error opening game: " + status);
        }
    }

    private void SavedGameDataRead(SavedGameRequestStatus status, byte[] data)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            Debug.Log("SaveGameLoaded, success=" + status);
            ProcessCloudData(data);
            saveLoad.CloudLoadInfo();
            if (m_saveAfterRead)
            {
                SaveToCloud();
            }
        }
        else
        {
            m_saveAfterRead = false;
            Debug.LogWarning("Error reading game: " + status);
        }
    }

    private void ProcessCloudData(byte[] cloudData)
	{
	    // A null result means the slot is empty. byteDataToLoad is emptied too, so nothing older is loaded.
	    if (cloudData == null)
	    {
	        Debug.Log("No data saved to the cloud yet...");
	        saveLoad.byteDataToLoad = null;
	        return;
	    }

        saveLoad.byteDataToLoad = cloudData;
	}

    public void LoadFromCloud()
    {
    	Debug.Log("Loading game progress from the cloud.");
    	m_saving = false;
		m_loading = true;
		((PlayGamesPlatform)Social.Active).SavedGame.OpenWithAutomaticConflictResolution(m_saveName,
			DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime, SavedGameOpened);
    }

    public void SaveToCloudManual()
    {
    	// The override lets an upload go ahead even when the cloud copy is not behind. It stays
    	// set through the read that comes first and is cleared only once an upload starts.
    	saveOverrideBool = true;
    	SaveToCloud();
    }

    public void SaveToCloud()
    {
        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
			// The check below needs the cloud figures, so this call only starts the read, and
			// SavedGameDataRead calls this again once they are in.
			if (!m_saveAfterRead)
			{
				m_saveAfterRead = true;
				ReadFromCloud();
				return;
			}
			m_saveAfterRead = false;
	    	CheckIfCloudSaveIsBehind();
	    	// Not while a load's request is open: its callback would see m_saving and upload instead.
	    	if(!m_loading && (cloudProgressBehindCurrentBool || saveOverrideBool))
	    	{
	    		saveOverrideBool = false;
	    		Debug.Log("Saving progress to the cloud... filename: " + m_saveName);
	    		m_saving = true;
				((PlayGamesPlatform)Social.Active).SavedGame.OpenWithAutomaticConflictResolution(m_saveName,
					DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime, SavedGameOpened);
			}
		}
        else
        {
        	Debug.Log("Not authenticated!");
            debugPanel.SetActive(true);
            debugText.text = "Save, not authenticated";
        }
    }

    public void CheckIfCloudSaveIsBehind()
    {
    	// The cloud is behind if either galaxies sold or credits are lower than local, even when
    	// the other is higher: cloud 4 galaxies and 10 credits against local 3 and 20 counts as
    	// behind.
    	if(achievements.cloudGalaxiesSold < prestige.galaxiesSold || achievements.cloudCredits < prestige.prestigePointsEarned)
    	{
    		cloudProgressBehindCurrentBool = true;
    	}
    	else if(achievements.cloudGalaxiesSold == prestige.galaxiesSold && achievements.cloudCredits == prestige.prestigePointsEarned)
    	{
    		if(achievements.cloudOresSoldValueTotal < homebase.oresSoldValueTotal || 
    			achievements.cloudAlloysSoldValueTotal < homebase.alloysSoldValueTotal
    			|| achievements.cloudItemsSoldValueTotal < homebase.itemsSoldValueTotal)
    		{
    			cloudProgressBehindCurrentBool = true;
    		}
    		else
    		{
    			cloudProgressBehindCurrentBool = false;
    		}
    	}
    	else
    	{
    		// Reached when the cloud is ahead in galaxies or credits, so no upload happens unless
    		// it is overridden.
    		cloudProgressBehindCurrentBool = false;
    	}
    }

    private void SavedGameOpened(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            if (m_saving)
            {
            	// Save runs with cloudSaveInProgressBool set, and the bytes it leaves in
            	// saveLoad.byteData are what gets committed.
            	saveLoad.cloudSaveInProgressBool = true;
            	saveLoad.Save();
            	saveLoad.cloudSaveInProgressBool = false;

                SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();
                // The playtime, the time since the game was started, is what conflicts are settled by.
                SavedGameMetadataUpdate updatedMetadata = builder.WithUpdatedPlayedTime(System.DateTime.Now - homebase.galaxyFoundedDate[0]).Build();

                ((PlayGamesPlatform)Social.Active).SavedGame.CommitUpdate(game, updatedMetadata, saveLoad.byteData, SavedGameWritten);
            }
            else if(m_loading)
            {
                ((PlayGamesPlatform)Social.Active).SavedGame.ReadBinaryData(game, SavedGameLoaded);
            }
        }
        else
        {
            // Only m_loading is cleared on failure; m_saving is reset by the next ReadFromCloud or
            // LoadFromCloud.
            m_loading = false;
            Debug.LogWarning("Error opening game: " + status);
        }
    }

    void SavedGameLoaded(SavedGameRequestStatus status, byte[] data)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            Debug.Log("SaveGameLoaded, success=" + status);
            ProcessCloudData(data);
            saveLoad.cloudLoadInProgressBool = true;
            saveLoad.Load();
            saveLoad.cloudLoadInProgressBool = false;
            m_loading = false;
            // A load started from the start-up panel closes that panel once Load has run.
            if(saveLoad.cloudSaveOnStartPanelOpenBool)
            {
            	saveLoad.CloudSaveOnStartPanelClose();
            }

            debugPanel.SetActive(true);
            // data is null when the slot held nothing, and ProcessCloudData has already passed
            // that on to saveLoad as null.
            debugText.text = data == null ? "No data saved to the cloud yet..." : "Cloud save successfully loaded. I recommend hard closing and reopening the game before continuing";
        }
        else
        {
            m_loading = false;
            Debug.LogWarning("Error reading game: " + status);
        }
    }

    void SavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            Debug.Log("Game " + game.Description + " written");
        }
        else
        {
            Debug.LogWarning("Error saving game: " + status);
        }
    }

    public void showUI()
    {
        // The selection callback is empty, so choosing a save does nothing further here.
        ShowSaveSystemUI(Social.localUser, (SelectUIStatus status, ISavedGameMetadata game) =>
        {

        });
        debugPanel.SetActive(true);
        debugText.text = "initial2";
    }

    private void ShowSaveSystemUI(UnityEngine.SocialPlatforms.ILocalUser user, System.Action<SelectUIStatus, ISavedGameMetadata> callback)
    {
        // Lists up to 3 saves, with options to create and delete.
        uint maxDisplayedSaves = 3;
        bool showCreateSaveUI = true;
        bool showDeleteSaveOption = true;

        var savedGameClient = PlayGamesPlatform.Instance.SavedGame;
        if (savedGameClient != null)
        {
            savedGameClient.ShowSelectSavedGameUI(user.userName + "'s saves", maxDisplayedSaves, showCreateSaveUI, showDeleteSaveOption,
                    (SelectUIStatus status, ISavedGameMetadata saveGame) =>
                    {
                        // Any outcome other than picking a save, such as backing out, reopens the
                        // picker; the caller's callback runs only on a selection.
                        if (status != SelectUIStatus.SavedGameSelected)
                        {
                            ShowSaveSystemUI(user, callback);
                        }
                        else
                        {
                            if (callback != null)
                            {
                                callback(status, saveGame);
                            }
                        }
                    });
        }
        else
        {
            Debug.LogError("Save Game client is null...");
        }
    }

}
