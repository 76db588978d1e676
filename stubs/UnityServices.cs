// Unity Gaming Services: plain Core and Authentication stand-ins, and a working Friends replacement whose players share a folder
// of presence files and "from.to" request files (both ways: friends).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Unity.Services.Authentication;
using Unity.Services.Friends.Exceptions;
using Unity.Services.Friends.Models;
using Unity.Services.Friends.Notifications;
using UnityEngine;

namespace Unity.Services.Core
{
    public static class UnityServices
    {
        /// <summary>
        /// Completes at once without initializing anything, unlike Unity Services.
        /// </summary>
        public static Task InitializeAsync() => Task.CompletedTask;
    }
}

namespace Unity.Services.Authentication
{
    public class AuthenticationService
    {
        public static AuthenticationService Instance { get; } = new();
        public string PlayerId { get; private set; }

        /// <summary>
        /// Invents a random player id locally, whereas Unity Authentication obtains one by signing
        /// in with its server.
        /// </summary>
        public Task SignInAnonymouslyAsync() => Task.FromResult(PlayerId = Guid.NewGuid().ToString("N"));
    }
}

namespace Unity.Services.Friends
{
    public class FriendsService(string playerId)
    {
        internal static readonly JsonSerializerOptions Json = new() { IncludeFields = true };
        static readonly string Store = Directory.CreateDirectory(Environment.GetEnvironmentVariable("FRIENDS_STORE") ?? Path.GetTempPath() + "friends").FullName;
        static FriendsService instance;
        public static FriendsService Instance => instance ??= new(AuthenticationService.Instance.PlayerId);

        Dictionary<string, Presence> seen = new();
        public event Action<IRelationshipAddedEvent> RelationshipAdded;
        public event Action<IRelationshipDeletedEvent> RelationshipDeleted;
        public event Action<IPresenceUpdatedEvent> PresenceUpdated;

        public IReadOnlyList<Relationship> Friends => Relationships(true);
        public IReadOnlyList<Relationship> IncomingFriendRequests => Relationships(false);

        public Task InitializeAsync()
        {
            Application.onBeforeRender += Frame;
            return Write(new(default, "null"));
        }

        public Task<Relationship> AddFriendAsync(string memberId)
        {
            if (memberId == playerId || !File.Exists(PathOf(memberId))) { throw new RelationshipsServiceException("Cannot befriend " + memberId); }
            File.WriteAllText(PathOf(playerId + "." + memberId), "");
            return Task.FromResult(Relationship(File.Exists(PathOf(memberId + "." + playerId)), memberId));
        }

        public Task DeleteIncomingFriendRequestAsync(string memberId)
        {
            File.Delete(PathOf(memberId + "." + playerId));
            return Task.CompletedTask;
        }

        public Task DeleteFriendAsync(string memberId)
        {
            File.Delete(PathOf(playerId + "." + memberId));
            return DeleteIncomingFriendRequestAsync(memberId);
        }

        public Task SetPresenceAsync<T>(PresenceAvailabilityOptions availability, T activity) => Write(new(availability, JsonSerializer.Serialize(activity, Json)));

        public Task SetPresenceAvailabilityAsync(PresenceAvailabilityOptions availability) => Write(Read(playerId) with { Availability = availability });

        Task Write(Presence presence)
        {
            File.WriteAllText(PathOf(playerId), JsonSerializer.Serialize(presence));
            return Task.CompletedTask;
        }

        static Presence Read(string player) => JsonSerializer.Deserialize<Presence>(File.ReadAllText(PathOf(player)));

        static string PathOf(string file) => Path.Combine(Store, file);

        static Relationship Relationship(bool friend, string memberId) =>
            new(friend ? RelationshipType.Friend : RelationshipType.FriendRequest, new(memberId, friend ? Read(memberId) : null));

        List<Relationship> Relationships(bool friends) => Directory.GetFiles(Store, "*." + playerId).Select(Path.GetFileNameWithoutExtension)
            .Where(from => File.Exists(PathOf(playerId + "." + from)) == friends).Select(from => Relationship(friends, from)).ToList();

        /// <summary>
        /// Events come only from comparing the store against the last snapshot on each
        /// onBeforeRender, not from server notifications as in Unity Friends. Added and deleted
        /// events carry no data, and a relationship that changes type counts as one deletion plus
        /// one addition.
        /// </summary>
        void Frame()
        {
            var now = Friends.Concat(IncomingFriendRequests).ToDictionary(r => r.Type + r.Member.Id, r => r.Member.Presence);
            foreach (var added in now.Keys.Except(seen.Keys)) { RelationshipAdded?.Invoke(new Change(null)); }
            foreach (var deleted in seen.Keys.Except(now.Keys)) { RelationshipDeleted?.Invoke(new Change(null)); }
            foreach (var (key, presence) in now.Where(r => seen.TryGetValue(r.Key, out var before) && before != r.Value)) { PresenceUpdated?.Invoke(new Change(presence)); }
            seen = now;
        }

        record Change(Presence Presence) : IRelationshipAddedEvent, IRelationshipDeletedEvent, IPresenceUpdatedEvent;
    }
}

namespace Unity.Services.Friends.Models
{
    public enum RelationshipType { Friend, FriendRequest }

    public enum PresenceAvailabilityOptions { Unknown, Online, Busy, Away, Invisible, Offline }

    public record Relationship(RelationshipType Type, Member Member);

    public record Member(string Id, Presence Presence);

    public record Presence(PresenceAvailabilityOptions Availability, string Activity)
    {
        public T GetActivity<T>() => JsonSerializer.Deserialize<T>(Activity, FriendsService.Json);
    }
}

namespace Unity.Services.Friends.Exceptions
{
    public class RelationshipsServiceException(string message) : Exception(message);
}

namespace Unity.Services.Friends.Notifications
{
    public interface IPresenceUpdatedEvent
    {
        Presence Presence { get; }
    }

    public interface IRelationshipAddedEvent { }

    public interface IRelationshipDeletedEvent { }
}
