/*
 * Boots offline and checks that the Login scene ends up with only its start button, the version
 * label, and exactly four analytics events in this order.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BootTests
{
    [Fact]
    public void BootReachesTheLoginStartButton()
    {
        using (new Game(offline: true))
        {
            Assert.Equal("Login", SceneManager.GetActiveScene().name);
            Assert.Equal(new[] { "StartButton" }, Game.Buttons());
            Assert.Equal("1.0.0", Game.Find<UILabel>("VersionLabel").text);
            Assert.Equal(new[] { "TD Init", "TD InitializeABM", "TD LoadLogin", "TD ShowLogin" }, TalkingDataGA.events);
        }
    }
}
