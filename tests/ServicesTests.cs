/*
 * Exercises the outside services through the test host: rewarded ads, purchase receipts and
 * restores, the offer wall timeout, sign-in, and cloud saves. Each test loads a fresh scene and
 * calls the service methods that buttons would call. It then checks game balances, panel
 * visibility, lines written to Debug.history, or files on disk. The cloud tests use the folder
 * returned by Scene.Load to find the cloud save file under its cloud subfolder.
 */
using System;
using System.IO;
using CompleteProject;
using EngineHost;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ServicesTests
{
    [Fact]
    public void AWatchedAdPaysItsRewardAndATokenOnce()
    {
        Scene.Load();
        Ads ads = Engine.Get<Ads>();
        Homebase homebase = Engine.Get<Homebase>();
        // TriggerAd shows the ad button. The reward is then forced to dark matter so the payout
        // amount is fixed.
        ads.TriggerAd();
        Assert.True(ads.adOpenButton.activeSelf);
        ads.rewardIsDarkMatterBool = true;

        ads.AdPanelOpen();
        ads.ShowRewardedAd();
        Assert.True(ads.claimObject.activeSelf);
        ads.ClaimReward();

        // A dark matter reward pays 4, adds one beacon token and counts one watched ad. The claim
        // also closes the panel.
        Assert.Equal(4f, homebase.darkMatter);
        Assert.Equal(1, Engine.Get<Beacon>().tokens);
        Assert.Equal(1, ads.adsWatched);
        Assert.False(ads.adPanel.activeSelf);
        Assert.False(ads.adPanelOpenBool);
    }

    [Fact]
    public void ADeclinedAdPaysNothingAndRestartsTheCooldown()
    {
        Scene.Load();
        Ads ads = Engine.Get<Ads>();
        ads.TriggerAd();
        ads.rewardIsDarkMatterBool = false;
        ads.AdPanelOpen();
        float cash = Engine.Get<Homebase>().cash;

        // Closing without watching pays nothing, but it still sets lastAdWatchedDate to now, which
        // starts the cooldown over. The check allows five seconds of slack.
        ads.AdPanelClose();

        Assert.Equal(cash, Engine.Get<Homebase>().cash);
        Assert.Equal(0, Engine.Get<Beacon>().tokens);
        Assert.InRange((DateTime.Now - ads.lastAdWatchedDate).TotalSeconds, 0, 5);
    }

    [Fact]
    public void APurchaseWhoseReceiptIsRefusedGrantsNothing()
    {
        Scene.Load();
        // The receipt is an empty JSON object, which the purchaser refuses and logs.
        var product = new Product(new ProductDefinition(Purchaser.kProductIDConsumable1), "{}");

        PurchaseProcessingResult result = Engine.Get<Purchaser>().ProcessPurchase(new PurchaseEventArgs(product));

        // Complete is returned even for the refused receipt; in Unity IAP this marks the
        // transaction as finished, so no content is granted and none is pending.
        Assert.Equal(PurchaseProcessingResult.Complete, result);
        Assert.Equal(0f, Engine.Get<Homebase>().darkMatter);
        Assert.Contains("Invalid receipt, not unlocking content", Debug.history);
    }

    [Fact]
    public void RestoringPurchasesIsRefusedOffApplesStores()
    {
        Scene.Load();
        // Restore is turned down on this platform: the restore flag stays false and a failure line
        // is logged.
        Engine.Get<Purchaser>().RestorePurchases();
        Assert.False(Engine.Get<Homebase>().restorePurchaseBool);
        Assert.Contains(Debug.history, line => line.StartsWith("RestorePurchases FAIL. Not supported"));
    }

    [Fact]
    public void TheOfferWallTimesOutIntoTheNoInternetPanel()
    {
        Scene.Load();
        Engine.Get<Purchaser>().TapJoyOfferWallOpen();
        // The no-internet panel is still hidden after four seconds and visible after six, so the
        // timeout falls between the two.
        Engine.Run(4f);
        Assert.False(Engine.Get<Boosts>().tapjoyNoInternetPanel.activeSelf);
        Engine.Run(2f);
        Assert.True(Engine.Get<Boosts>().tapjoyNoInternetPanel.activeSelf);
    }

    [Fact]
    public void ThePlayerSignsInAtStartAndOutAndInByHand()
    {
        Scene.Load();
        Achievements achievements = Engine.Get<Achievements>();
        // Sign-in happens while the scene loads, and the loading screen is gone by the time Load
        // returns.
        Assert.True(Social.localUser.authenticated);
        Assert.False(Engine.Get<SaveLoad>().loadingScreen.activeSelf);

        // SignInManual toggles the state: the first call signs out and shows "Not signed in", and
        // the second signs back in.
        achievements.SignInManual();
        Assert.False(Social.localUser.authenticated);
        Assert.Equal("Not signed in", achievements.googlePlaySignInText.text);

        achievements.SignInManual();
        Assert.True(Social.localUser.authenticated);
        Assert.StartsWith("Signed in as: ", achievements.googlePlaySignInText.text);
    }

    [Fact]
    public void ACloudSaveIsPreviewedAndLoadedBackIntoTheGame()
    {
        string folder = Scene.Load();
        Homebase homebase = Engine.Get<Homebase>();
        GPG_CloudSaveSystem cloud = Engine.Get<GPG_CloudSaveSystem>();
        homebase.cash = 5000;
        // A manual save writes game_save_name inside the data folder's cloud subfolder.
        cloud.SaveToCloudManual();
        Assert.True(File.Exists(Path.Combine(folder, "cloud", "game_save_name")));

        homebase.cash = 10;
        // ReadFromCloud fills the preview value cloudCash. LoadFromCloud is the step that puts the
        // saved cash back into the game.
        cloud.ReadFromCloud();
        Assert.Equal(5000f, Engine.Get<Achievements>().cloudCash);
        cloud.LoadFromCloud();
        Assert.Equal(5000f, homebase.cash);
    }

    [Fact]
    public void LoadingAnEmptyCloudSlotLeavesTheGameAsItWas()
    {
        Scene.Load();
        Engine.Get<Homebase>().cash = 5000;
        GPG_CloudSaveSystem cloud = Engine.Get<GPG_CloudSaveSystem>();

        // Nothing was saved in this fresh folder, so the load finds no data, cash is left alone
        // and both loading flags end false.
        cloud.LoadFromCloud();

        Assert.Equal(5000f, Engine.Get<Homebase>().cash);
        Assert.False(cloud.m_loading);
        Assert.False(Engine.Get<SaveLoad>().cloudLoadInProgressBool);
    }

    [Fact]
    public void TheAutosaveUploadsOnlyWhenTheCloudIsBehind()
    {
        string folder = Scene.Load();
        string cloudFile = Path.Combine(folder, "cloud", "game_save_name");
        // After 21 seconds nothing is uploaded because the cloud copy is not behind. Raising
        // galaxiesSold puts the local game ahead, and within the next 20 seconds the upload
        // happens.
        Engine.Run(21f);
        Assert.False(File.Exists(cloudFile));

        Engine.Get<Prestige>().galaxiesSold = 1;
        Engine.Run(20f);
        Assert.True(File.Exists(cloudFile));
    }
}
