/*
 * Checks how fighters move and get hit in the fight scene: landing, walking, stopping and jumping,
 * hurt from an attack object, staying hurt while a box-tagged object stays, attacking only at
 * short range, and being held against a wall in the air. Each test moves objects or spawns hit
 * objects directly, then waits and reads the fighters' flags.
 */
using UnityEngine;
using Xunit;

public class PhysicsTests : Play
{
    [Fact]
    public void HeroLandsWalksStopsAndJumps()
    {
        Fight(1, 19);
        Run("wait 0.3");
        Narutoo hero = Find<Narutoo>();
        // In the air at 0.3 s, on the ground by 0.9 s.
        Assert.False(hero.ground);
        Run("wait 0.6");
        Assert.True(hero.ground);
        Run("wait 2");
        float x = hero.transform.position.x, y = hero.transform.position.y;
        Run("click Control1.cRight", "wait 0.2");
        Assert.True(hero.transform.position.x > x);
        Run("click Control1.cThoi", "wait 0.1");
        x = hero.transform.position.x;
        Run("wait 0.2");
        // After the stop and 0.1 s, x stays the same for another 0.2 s.
        Assert.Equal(x, hero.transform.position.x);
        Run("click Control1.dJumpp", "wait 0.2");
        Assert.False(hero.ground);
        // 0.2 s after jumping the hero is more than a unit above where it stood.
        Assert.True(hero.transform.position.y > y + 1);
        Run("wait 1.5");
        Assert.True(hero.ground);
        // Back on the ground 1.5 s later, at the same height within two decimal places.
        Assert.Equal(y, hero.transform.position.y, 2);
    }

    [Fact]
    public void HitEffectsHurtAndABoxHoldsTheHurt()
    {
        Fight(1, 19);
        Run("wait 1");
        Narutoo hero = Find<Narutoo>();
        GameObject hit = Find<TsunadEne>().daa;
        float mau = HealthPla.Mau;
        // A copy of the computer's daa object placed on the hero hurts it and lowers
        // HealthPla.Mau.
        Object.Instantiate(hit, hero.transform.position, Quaternion.identity);
        Run("wait 0.1");
        Assert.True(hero.hurt && hero.hurt1);
        Assert.True(HealthPla.Mau < mau);
        Run("wait 1.1");
        Assert.False(hero.hurt);

        GameObject box = Object.Instantiate(hit, hero.transform.position, Quaternion.identity);
        // Tagged box, the same object keeps the hero hurt for 1.5 s; the hurt ends within 1.2 s of
        // the box's removal.
        box.tag = "box";
        Run("wait 1.5");
        Assert.True(hero.hurt && hero.hurt2 && hero.die);
        Object.Destroy(box);
        Run("wait 1.2");
        Assert.False(hero.hurt);
    }

    [Fact]
    public void ComputerOpponentAttacksOnlyInReach()
    {
        Fight(1, 19);
        Run("wait 0.5");
        Narutoo hero = Find<Narutoo>();
        TsunadEne enemy = Find<TsunadEne>();
        enemy.transform.position = hero.transform.position + new Vector3(2, 0, 0);
        Run("wait 0.6");
        // 2 units away the computer sees the hero and attacks; 0.1 s after moving 5 units away,
        // both flags are off.
        Assert.True(enemy.sightAtt && enemy.att);
        enemy.transform.position = hero.transform.position + new Vector3(5, 0, 0);
        Run("wait 0.1");
        Assert.False(enemy.sightAtt || enemy.att);
    }

    [Fact]
    public void HeroAgainstAWallInTheAirIsPinnedUntilItLeaves()
    {
        Fight(1, 19);
        Run("wait 3");
        Narutoo hero = Find<Narutoo>();
        // x 8.5 at height 4 sets the hero against the right wall in the air; dinh clears within
        // 0.05 s of moving to x 0.
        hero.transform.position = new Vector3(8.5f, 4, 0);
        Run("click Control1.cRight", "wait 0.2");
        Assert.True(hero.dinh);
        hero.transform.position = new Vector3(0, 4, 0);
        Run("wait 0.05");
        Assert.False(hero.dinh);
    }
}
