/*
 * Checks that a looker component copies only the y component of the target's rotation quaternion
 * onto the player each frame, leaving x, z and w as they were, and that the player's rotation is
 * no longer overwritten once the target is destroyed.
 */
using UnityEngine;
using Xunit;

/// <summary>001_part/src/test.cs: the player takes the target's quaternion y each frame.</summary>
public class LookAtTests : HostTest
{
    [Fact]
    public void PlayerTakesTargetYOnlyWhileTargetLives()
    {
        GameObject player = new GameObject("player");
        GameObject target = new GameObject("target");
        target.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        player.transform.rotation = Quaternion.Euler(30f, 0f, 0f);
        Quaternion before = player.transform.rotation;
        Host.Scene(delegate
        {
            test t = new GameObject("looker").AddComponent<test>();
            t.player = player.transform;
            t.LookAtTarget = target.transform;
        });
        Host.Frame();
        Quaternion after = player.transform.rotation;
        Assert.Equal(target.transform.rotation.y, after.y, 5);
        Assert.Equal(before.x, after.x, 5);
        Assert.Equal(before.z, after.z, 5);
        Assert.Equal(before.w, after.w, 5);

        // After the target is gone, a rotation set back by hand must survive the next frame
        // untouched.
        Object.Destroy(target);
        Host.Frame();
        player.transform.rotation = before;
        Host.Frame();
        Assert.Equal(before.y, player.transform.rotation.y, 5);
    }
}
