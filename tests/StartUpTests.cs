/*
 * Covers start-up behaviour after a fresh Scene.Load: the animated HUD cash counter, the narrator
 * and music after consent, and resetting, which removes save.json and returns to a new game.
 */
using System.IO;
using EngineHost;
using Xunit;

public class StartUpTests
{
    [Fact]
    public void TheHudCashCountsUpToTheNewCashThenStops()
    {
        Scene.Load();
        UIManager uimanager = Engine.Get<UIManager>();
        Engine.Get<Homebase>().cash += 1000;
        uimanager.CashUpdate();

        // A single 0.15 s frame catches the counter partway, before the 1.2 s run lets it reach
        // its target and hide.
        Engine.Frame(0.15f);
        Assert.Equal("$ 699", uimanager.cashText.text);
        Engine.Run(1.2f);
        // With the 199 starting cash that the reset test expects, the target is 1199, which is
        // shown truncated as $ 1.19K.
        Assert.Equal("$ 1.19K", uimanager.cashText.text);
        Assert.False(uimanager.cashCounter.activeSelf);
    }

    [Fact]
    public void TheNarratorSpeaksTheFirstLineAfterConsentAndMusicPlays()
    {
        Scene.Load();
        Dialogue dialogue = Engine.Get<Dialogue>();
        Assert.Equal("", dialogue.dialogueText.text);
        Engine.Get<Homebase>().GDPRAccept();
        Engine.Run(10f);

        Assert.True(dialogue.dialogueShownSaveBool[0]);
        Assert.NotEqual("", dialogue.dialogueText.text);
        Assert.True(Engine.Get<Music>().musicPlayer.isPlaying);
    }

    [Fact]
    public void ResettingDeletesTheSaveAndStartsANewGame()
    {
        string folder = Scene.Load();
        Scene.TapPlanet(0);
        // The assert that follows shows that pausing writes save.json into the folder that
        // Scene.Load returned.
        Engine.Pause(true);
        Assert.True(File.Exists(Path.Combine(folder, "save.json")));

        Engine.Get<UIManager>().ResetPanelOpen();
        Engine.Get<SaveLoad>().ResetGame();
        Engine.Frame(0.05f);

        Assert.False(File.Exists(Path.Combine(folder, "save.json")));
        Assert.False(Engine.Get<Planets>().planetUnlocked[0]);
        Assert.Equal(199f, Engine.Get<Homebase>().cash);
        Assert.True(Engine.Get<Homebase>().gdprPanel.activeSelf);
    }
}
