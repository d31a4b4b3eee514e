/*
 * Tests of beacon token spending. Each test builds a fresh game through the helper, sets the
 * beacon's token count directly, opens the beacon panel and calls the upgrade handlers. It then
 * checks the planet rate arrays and the panel texts, and in one case what comes back after a quit
 * and a reload from the persistent data path.
 */
using EngineHost;
using Xunit;

public class BeaconTests
{
    // A new game with planets 0 (cluster 0) and 4 (cluster 1) bought and the beacon researched.
    static Beacon BeaconWithTwoClusters()
    {
        Scene.Load();
        UIManager uiManager = Engine.Get<UIManager>();
        // Enough cash that tapping planets 0 and 4 buys both.
        Engine.Get<Homebase>().cash = 1e9f;
        foreach (int planet in new[] { 0, 4 })
        {
            Scene.TapPlanet(planet);
            uiManager.PlanetPanelClose();
        }
        // Each unlock changes the early game speed but recalculates only the planet bought.
        Engine.Get<Planets>().AllPlanetCalcs();
        IntSelect.ProjectSelect(49);
        Engine.Get<Projects>().ProjectUnlock();
        return Engine.Get<Beacon>();
    }

    [Fact]
    public void ATokenSpentOnAClusterRaisesOnlyThatClustersPlanetRate()
    {
        Beacon beacon = BeaconWithTwoClusters();
        Planets planets = Engine.Get<Planets>();
        float mine0 = planets.miningSpeed[0], mine4 = planets.miningSpeed[4], speed4 = planets.speed[4];
        beacon.tokens = 1;
        // Marks task 18 ready, so the upgrade below can be seen recording its progress.
        Engine.Get<Tasks>().taskReady[18] = true;

        beacon.BeaconPanelOpen();
        // Steps the panel from cluster 0 to cluster 1, so the mine upgrade lands on planet 4 and
        // leaves planet 0 alone.
        beacon.BeaconClusterNext();
        beacon.BeaconMineUpgrade();

        Assert.Equal(0, beacon.tokens);
        Assert.Equal(1f, Engine.Get<Tasks>().taskCurrentProgress2[18]);
        Assert.Equal(mine4 * 1.1f, planets.miningSpeed[4], 4);
        Assert.Equal(mine0, planets.miningSpeed[0]);
        Assert.Equal(speed4, planets.speed[4]);
        Assert.Equal("VERR, NEWTON, WIDOW", beacon.clusterText.text);
        // One level shows as x 1.10, and the next level's cost shows as 2.
        Assert.Equal("x 1.10", beacon.mineBonusText.text);
        Assert.Equal("2", beacon.mineCostText.text);
    }

    [Fact]
    public void SpendingIsRefusedWithoutEnoughTokens()
    {
        Beacon beacon = BeaconWithTwoClusters();
        Planets planets = Engine.Get<Planets>();
        float speed0 = planets.speed[0];
        beacon.tokens = 1;
        beacon.BeaconPanelOpen();
        // The first call spends the only token, so the second finds none and must change nothing.
        beacon.BeaconSpeedUpgrade();

        beacon.BeaconSpeedUpgrade();

        Assert.Equal(0, beacon.tokens);
        Assert.Equal(1, beacon.clusterSpeedLevel[0]);
        // One level only: 1.1 times the start speed, not 1.21.
        Assert.Equal(speed0 * 1.1f, planets.speed[0], 4);
    }

    [Fact]
    public void BoughtBonusesComeBackAfterARestart()
    {
        Beacon beacon = BeaconWithTwoClusters();
        beacon.tokens = 3;
        beacon.BeaconPanelOpen();
        beacon.BeaconCargoUpgrade();
        // Three tokens pay for exactly two levels, costing 1 and then 2.
        beacon.BeaconCargoUpgrade();
        float cargo0 = Engine.Get<Planets>().cargo[0];
        string dataPath = System.Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
        // The save written at quit is read back by loading from the same path.
        Engine.Quit();

        Scene.Load(dataPath);

        beacon = Engine.Get<Beacon>();
        Assert.Equal(0, beacon.tokens);
        // Two 0.1 steps make planet 3's cargo bonus 1.2, while planet 4, in the other cluster,
        // stays at 1.
        Assert.Equal(1.2f, beacon.planetCargoBonus[3], 4);
        Assert.Equal(1f, beacon.planetCargoBonus[4]);
        Assert.True(beacon.beaconObject.activeSelf);
        Assert.Equal(cargo0, Engine.Get<Planets>().cargo[0], 4);
    }
}
