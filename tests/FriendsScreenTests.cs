/*
 * Drives the scene end to end against the file-backed friends service. A static constructor points
 * the store at a fresh temporary folder and loads the shared scene once as the signed-in player.
 * Each test then creates a second player, other, with its own service and a Swimming presence,
 * acts as that player, and calls Scene.Do to pass frames and read the printed rows. Because the
 * scene and the folder are shared, each test expects both lists to start empty.
 */
using System;
using System.IO;
using Unity.Services.Authentication;
using Unity.Services.Friends;
using Unity.Services.Friends.Models;
using UnityEngine;
using Xunit;

public class FriendsScreenTests
{
    record Act(string Activity);

    static readonly string Me;
    readonly string otherId = Guid.NewGuid().ToString("N");
    readonly FriendsService other;

    static FriendsScreenTests()
    {
        // This has to happen before FriendsService's static Store field is first read, because
        // that field fixes the folder for the whole run.
        Environment.SetEnvironmentVariable("FRIENDS_STORE", Directory.CreateTempSubdirectory().FullName);
        Scene.Load();
        // PlayerId stays null until a sign-in has run, so it is read only after Load.
        Me = AuthenticationService.Instance.PlayerId;
    }

    public FriendsScreenTests()
    {
        // Calling the constructor directly instead of Instance gives other its own id while it
        // shares the same store folder.
        other = new FriendsService(otherId);
        // Writes other's presence file, which AddFriendAsync requires for its target. The stub's
        // tasks are already complete, so they are not awaited.
        other.InitializeAsync();
        other.SetPresenceAsync(PresenceAvailabilityOptions.Online, new Act("Swimming"));
    }

    [Fact]
    public void AcceptedRequestBecomesAFriendWhosePresenceShowsAndRefreshes()
    {
        other.AddFriendAsync(Me);
        Assert.Equal($"request 0: player :{otherId}\n", Scene.Do(""));
        Assert.Equal($"friend 0: {Color.green} Swimming\n", Scene.Do("accept 0"));
        // This frame records the friend in the service's snapshot, so the next change counts as a
        // presence update rather than as a new relationship.
        Scene.Do("");
        other.SetPresenceAvailabilityAsync(PresenceAvailabilityOptions.Away);
        Assert.Equal($"friend 0: {Color.blue} Swimming\n", Scene.Do(""));
        other.DeleteFriendAsync(Me);
        Assert.Equal("", Scene.Do(""));
    }

    [Fact]
    public void DeclinedRequestGoesWithoutFriendship()
    {
        other.AddFriendAsync(Me);
        Scene.Do("");
        Assert.Equal("", Scene.Do("decline 0"));
    }

    [Fact]
    public void RequestSentFromTheFieldMakesAFriendWhoSeesThePickedAvailabilityUntilRemoved()
    {
        // Once Me's request file exists, other's request completes the pair, and Me sees other as
        // a friend.
        Scene.Do("add " + otherId);
        other.AddFriendAsync(Me);
        Assert.Equal($"friend 0: {Color.green} Swimming\n", Scene.Do(""));
        // The test expects option 3 to publish Away together with the activity "Reading a book".
        Scene.Do("presence 3");
        var presence = Assert.Single(other.Friends).Member.Presence;
        Assert.Equal(PresenceAvailabilityOptions.Away, presence.Availability);
        Assert.Equal("Reading a book", presence.GetActivity<Act>().Activity);
        Assert.Equal("", Scene.Do("remove 0"));
        Assert.Empty(other.Friends);
    }

    [Fact]
    public void AddSendsNothingFromAnEmptyFieldAndLogsAnUnknownId()
    {
        var log = new StringWriter();
        // Debug.Log writes to Console in the stub, so redirecting Console captures any logged
        // exception.
        Console.SetOut(log);
        Scene.Do("add");
        Assert.DoesNotContain("Exception", log.ToString());
        Scene.Do("add nobody");
        Assert.Contains("RelationshipsServiceException", log.ToString());
    }
}
