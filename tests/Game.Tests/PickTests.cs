/*
 * Checks the menus before a fight: which scene each menu button loads, how the player's hero
 * buttons fill three saved slots and what Reload does, when the fight countdown shows and starts
 * the game, and that locked pirates in the team scene can't be picked until their save key is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PickTests : Play
{
    [Fact]
    public void MenuButtonsLoadTheirScenes()
    {
        // Each menu button paired with the scene it must load from the Menu scene.
        foreach (var (button, scene) in new[] { ("VS1", "ChonHero"), ("VS2", "Team"), ("LocalMui", "Online"), ("VEE", "Stage") })
        {
            Run("scene Menu", "click MenuMode." + button);
            Assert.Equal(scene, SceneManager.GetActiveScene().name);
        }
    }

    [Fact]
    public void HeroButtonsFillSlotsInOrderRefuseAChosenHeroAndReloadClears()
    {
        Run("scene ChonHero", "wait 0.1", "click ChonHero1.con3", "click ChonHero1.con3", "click ChonHero1.con7",
            "click ChonHero1.con9");
        // Picks 3, 3, 7, 9 give 3, 7, 9: the second 3 is refused.
        Assert.Equal(new[] { 3, 7, 9 }, new[] { PlayerPrefs.GetInt("pla1"), PlayerPrefs.GetInt("pla11"), PlayerPrefs.GetInt("pla111") });
        Run("click ChonHero1.con7", "click ChonHero1.con2", "wait 0.1");
        // With the slots full, 7 is refused again and 2 replaces only the third slot; the second
        // keeps 7.
        Assert.Equal(2, PlayerPrefs.GetInt("pla111"));
        Assert.Equal(7, PlayerPrefs.GetInt("pla11"));
        ChonHero1 pick = Find<ChonHero1>();
        // The first slot holds hero 3, shown as spi[2] since spi counts from zero.
        Assert.Same(pick.spi[2], pick.anh1.GetComponent<UnityEngine.UI.Image>().sprite);
        Run("click ChonHero1.Reload", "wait 0.1");
        Assert.Equal(0, PlayerPrefs.GetInt("pla1") + PlayerPrefs.GetInt("pla11") + PlayerPrefs.GetInt("pla111"));
        Assert.Same(pick.ui, pick.anh1.GetComponent<UnityEngine.UI.Image>().sprite);
        Run("click ChonHero1.con3");
        Assert.Equal(3, PlayerPrefs.GetInt("pla1"));
    }

    [Fact]
    public void CountdownShowsBetweenOneAndTwoSecondsThenStarts()
    {
        // From the VS1 click: hidden at 0.9 s, shown at 1.4 s, hidden again at 2.1 s, by which
        // time GameMana.stat is true.
        Run("scene ChonHero", "wait 0.1", "click ChonHero1.con1", "click ChonHero2.con 2", "click MenuMode.VS1", "wait 0.9");
        GameObject dem = Find<GameMana>().dem;
        Assert.False(dem.activeInHierarchy);
        Assert.False(GameMana.stat);
        Run("wait 0.5");
        Assert.True(dem.activeInHierarchy);
        Run("wait 0.7");
        Assert.False(dem.activeInHierarchy);
        Assert.True(GameMana.stat);
    }
}

public class TeamTests : Play
{
    [Fact]
    public void LockedPirateShowsBlankAndCannotBePicked()
    {
        Run("scene Team", "wait 0.1", "click TeamPirate.con1", "wait 0.1");
        TeamPirate team = Find<TeamPirate>();
        Assert.Equal(0, PlayerPrefs.GetInt("pla1"));
        Assert.Same(team.ui, team.Pirat[0].GetComponent<UnityEngine.UI.Image>().sprite);
        // Setting pirate0 to 1 makes the first pirate pickable once the scene is reloaded.
        PlayerPrefs.SetInt("pirate0", 1);
        Run("scene Team", "wait 0.1", "click TeamPirate.con1", "click TeamPirate.con2", "wait 0.1");
        team = Find<TeamPirate>();
        Assert.Equal(1, PlayerPrefs.GetInt("pla1"));
        // The second pirate stays locked, so con2 leaves pla11 at 0.
        Assert.Equal(0, PlayerPrefs.GetInt("pla11"));
        Assert.Same(team.spi[0], team.Pirat[0].GetComponent<UnityEngine.UI.Image>().sprite);
    }
}
