/*
 * Checks whole game modes through the pick scene: a watched fight between computer-driven sides,
 * the Wanted mode that gives the first pick a pad and the others as allies, a stage won by
 * fighting whose unlock is saved to a file and read back, the pause menu, the camera following the
 * player's fighter, and effect objects that pull, drop and rise. Pick opens the pick scene and
 * presses each hero in order, so the slot rules of PickTests decide which heroes are used.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneTests : Play
{
    void Pick(params int[] heroes)
    {
        Run("scene ChonHero");
        foreach (int k in heroes) Run("click ChonHero1.con" + k);
    }

    [Fact]
    public void WatchedFightRunsOnItsOwnToAResult()
    {
        Pick(1, 2);
        // VS2 from the pick scene opens a fight where both sides run on their own after 2.2 s.
        Run("click ChonHero2.con 3", "click MenuMode.VS2", "wait 2.2");
        Assert.NotNull(Find<NarutoPl>());
        Assert.NotNull(Find<SasukkPl>());
        Assert.NotNull(Find<SakurEn>());
        // Both sides start with 200.
        Assert.Equal(200, Find<HealthPla>().mauMax);
        Assert.Equal(200, HealthEne.Mau);
        Run("wait 60");
        Assert.True(HealthPla.Mau < 200 && HealthEne.Mau < 200);
        // The computer's bar scale is HealthEne.Mau over 200, within 0.001.
        Assert.Equal(HealthEne.Mau / 200, Find<HealthEne>().transform.localScale.x, 0.001f);
        ResultMenuFight result = Find<ResultMenuFight>();
        // At most 300 one-second waits until the exit button shows.
        for (int i = 0; i < 300 && !result.thoat.activeInHierarchy; i++) Run("wait 1");
        Assert.True(result.win.activeInHierarchy || result.lose.activeInHierarchy);
    }

    [Fact]
    public void WantedSummonsTheFirstPickWithItsPadAndTheOthersAsAlliesAndIsLostStandingStill()
    {
        Pick(1, 2, 3);
        // LocalMui from the pick scene opens Wanted, where from the Menu scene it opens Online.
        Run("click MenuMode.LocalMui", "wait 0.25");
        Assert.Equal("Wanted", SceneManager.GetActiveScene().name);
        Assert.NotNull(Find<Narutoo>());
        Assert.NotNull(Find<SasukkPl>());
        Assert.NotNull(Find<SakurPLa>());
        // The computer fighters wait for a target instead of failing while the hero spawns.
        Assert.DoesNotContain(Engine.Errors, e => !e.StackTrace.Contains("CameraMove"));
        // The pad is absent at 0.25 s and present by 2.25 s.
        Assert.Null(Find<Control1>());
        Run("wait 2");
        Assert.NotNull(Find<Control1>());
        ResultMenuFight result = Find<ResultMenuFight>();
        for (int i = 0; i < 300 && !result.thoat.activeInHierarchy; i++) Run("wait 1");
        Assert.True(result.lose.activeInHierarchy);
        Assert.False(result.win.activeInHierarchy);
    }

    [Fact]
    public void StageIsWonByFightingPaysForMinionsAndTheUnlockOutlivesARestart()
    {
        string prefs = Path.GetTempFileName();
        // File-backed prefs, so the unlock can be read back after a restart.
        PlayerPrefs.Open(prefs);
        Pick(1);
        Run("scene Stage");
        Assert.True(Find<TienLennn>().but[0].activeInHierarchy);
        Assert.False(Find<TienLennn>().but[1].activeInHierarchy);
        // Stage 1 is the only one open at first.
        Run("click TienLennn.ChonMan 1", "wait 3");
        Assert.Equal("Impos", SceneManager.GetActiveScene().name);
        int gold = Kiemvang.va;
        FightWithSkills("Control1");
        Run("wait 1.1");
        Assert.True(Find<ResulImpos>().win.activeInHierarchy);
        // Winning must raise Kiemvang.va above its value before the fight.
        Assert.True(Kiemvang.va > gold);
        // Reopening the same file reloads its values, as a restart would; stage 2 is open and
        // stage 3 still closed.
        PlayerPrefs.Open(prefs);
        Run("scene Stage");
        Assert.True(Find<TienLennn>().but[1].activeInHierarchy);
        Assert.False(Find<TienLennn>().but[2].activeInHierarchy);
        File.Delete(prefs);
    }

    [Fact]
    public void PauseMenuShowsHidesLeavesAndTogglesSound()
    {
        Fight(1, 2);
        GameObject panel = Find<PauMulti>().PauMeenu;
        Run("click PauMulti.Dung");
        Assert.True(panel.activeInHierarchy);
        Run("click PauMulti.Tipp");
        Assert.False(panel.activeInHierarchy);
        Run("click PauMulti.Audioo");
        // Audioo switches the volume from 1 to 0 and back to 1.
        Assert.Equal(0, AudioListener.volume);
        Run("click PauMulti.Audioo");
        Assert.Equal(1, AudioListener.volume);
        Run("click PauMulti.VeMain");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CameraFollowsThePlayersFighterWithinItsBounds()
    {
        Fight(1, 2);
        Assert.Equal(16f / 9f, Camera.main.aspect, 4);
        Run("wait 0.5");
        Narutoo hero = Find<Narutoo>();
        hero.transform.position = new Vector3(3, -2, 0);
        Run("wait 0.05");
        // At hero x 3 the camera's x is 3 to one decimal place; at hero x 30 it holds at 11.
        Assert.Equal(3, Camera.main.transform.position.x, 1);
        hero.transform.position = new Vector3(30, 20, 0);
        Run("wait 0.02");
        Assert.Equal(11, Camera.main.transform.position.x);
    }

    [Fact]
    public void EffectScriptsPullDropAndFly()
    {
        Fight(4, 2);
        Run("wait 0.5");
        Kakkashi kakashi = Find<Kakkashi>();
        SasukkEn enemy = Find<SasukkEn>();
        Object.Instantiate(kakashi.Xoay, enemy.transform.position, Quaternion.identity);
        Run("wait 0.02");
        // Xoay placed on the computer's fighter pulls it to x 0 within 0.02 s.
        Assert.Equal(0, enemy.transform.position.x);

        Fight(20, 2);
        Run("wait 0.5");
        GameObject cong = Object.Instantiate(Find<Orochim>().cong, new Vector3(0, 30, 0), Quaternion.identity);
        Run("wait 0.02");
        // Placed at y 30, cong is at y 9 within 0.1 after 0.02 s; moved to 0, an object named ice
        // appears within a second.
        Assert.Equal(9, cong.transform.position.y, 1);
        cong.transform.position = new Vector3(0, 0, 0);
        Run("wait 1");
        Assert.Contains(Engine.Live(), g => g.name == "ice");

        Fight(6, 2);
        Run("wait 0.5");
        GameObject wind = Object.Instantiate(Find<ShiSu>().Phon, new Vector3(0, 0, 0), Quaternion.identity);
        Run("wait 0.3");
        Assert.True(wind.transform.position.y > 1);
        Run("wait 0.8");
        // Phon rises above y 1 within 0.3 s and is destroyed by 1.1 s, after which the engine's ==
        // null is true.
        Assert.True(wind == null);
    }
}
