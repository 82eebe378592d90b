/*
 * Checks the computer's side of hero picking and a pad that drives its hero: duplicate picks are
 * refused, a fourth pick replaces the third slot, the three picks spawn in the fight, and
 * reopening or reloading the pick scene clears the first slot.
 */
using UnityEngine;
using Xunit;

public class MissingPieceTests : Play
{
    [Fact]
    public void OpponentPicksFillSlotsAndSpawnInTheFight()
    {
        Run("scene ChonHero", "wait 0.05", "click ChonHero1.con1", "click ChonHero2.con 5", "click ChonHero2.con 5",
            "click ChonHero2.con 7", "click ChonHero2.con 8", "click ChonHero2.con 9", "wait 0.05");
        // Picks 5, 5, 7, 8, 9 give 5, 7, 9: the second 5 is refused, and once 5, 7, 8 fill the
        // slots, 9 takes the place of 8.
        Assert.Equal(new[] { 5, 7, 9 }, new[] { PlayerPrefs.GetInt("pla2"), PlayerPrefs.GetInt("pla22"), PlayerPrefs.GetInt("pla222") });
        ChonHero2 pick = Find<ChonHero2>();
        // spi is indexed from zero, so hero 9 shows spi[8] in the third slot.
        Assert.Same(pick.spi[8], pick.anh3.GetComponent<UnityEngine.UI.Image>().sprite);
        Run("click MenuMode.VS1", "wait 0.3");
        Assert.NotNull(Find<MadarEn>());
        Assert.NotNull(Find<ItachiEn>());
        Assert.NotNull(Find<HashiREn>());
        Assert.Null(Find<KisameEn>());

        Run("scene ChonHero", "wait 0.05");
        // Loading the pick scene again clears the first slot.
        Assert.Equal(0, PlayerPrefs.GetInt("pla2"));
        Run("click ChonHero2.con 5", "click ChonHero2.Reload", "wait 0.05");
        Assert.Equal(0, PlayerPrefs.GetInt("pla2"));
        Assert.Same(Find<ChonHero2>().ui, Find<ChonHero2>().anh1.GetComponent<UnityEngine.UI.Image>().sprite);
    }

    [Fact]
    public void NagatoosPadDrivesHim()
    {
        Fight(13, 1);
        Run("wait 3");
        Nagatoo hero = Find<Nagatoo>();
        float x = hero.transform.position.x;
        Run("click Control13.cRight", "wait 0.3", "click Control13.cThoi");
        Assert.True(hero.transform.position.x > x + 1);
        Run("click Control13.dJumpp", "wait 0.1");
        Assert.False(hero.ground);
    }
}
