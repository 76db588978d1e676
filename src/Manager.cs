using Unity.Services.Authentication;
using Unity.Services.Core;
using Unity.Services.Friends;
using Unity.Services.Friends.Models;
using Unity.Services.Friends.Notifications;
using UnityEngine;

class LobbyInvite
{

    public string lobbyId;
   
}

public class Manager : MonoBehaviour
{
    [SerializeField] FriendsUI friendsUI;

    [SerializeField] FriendsRequests friendsRequestsUI;
    async void Awake()
    {

        await UnityServices.InitializeAsync();
        await AuthenticationService.Instance.SignInAnonymouslyAsync();
        await FriendsService.Instance.InitializeAsync();
        Init();



    }


    void presenceUpdated(IPresenceUpdatedEvent obj)
    {
        RefreshFriends();
        Debug.Log(obj.Presence);
    }
    void Init()
    {
        Debug.Log(AuthenticationService.Instance.PlayerId);

        FriendsService.Instance.PresenceUpdated += presenceUpdated;
        FriendsService.Instance.RelationshipAdded += relationshipAdded;
        FriendsService.Instance.RelationshipDeleted += relationshipDeleted;

        FriendRequestUI.OnFriendRequestAccepted += FriendshipAccepted;

        FriendRequestUI.OnFriendRequestDeclined += FriendshipDeclined;

        FriendUI.OnFriendRemoved += FriendRemoved;

        RefreshFriends();

        FriendsService.Instance.SetPresenceAsync<FriendActivity>(PresenceAvailabilityOptions.Online, new FriendActivity()
        {
            Activity = "Reading a book"
        });


    }

    void relationshipDeleted(IRelationshipDeletedEvent obj)
    {
        RefreshFriends();
    }
    
    async void FriendRemoved(string obj)
    {
        await FriendsService.Instance.DeleteFriendAsync(obj);
            RefreshFriends();
    }

    async void FriendshipDeclined(string obj)
    {
        await FriendsService.Instance.DeleteIncomingFriendRequestAsync(obj);
        RefreshFriends();
    }

    async void FriendshipAccepted(string obj)
    {

        await FriendsService.Instance.AddFriendAsync(obj);
        RefreshFriends();

    }

    void relationshipAdded(IRelationshipAddedEvent obj)
    {
        RefreshFriends();
    }

    void RefreshFriends()
    { 
        friendsUI.Refresh(FriendsService.Instance.Friends);
        friendsRequestsUI.Refresh(FriendsService.Instance.IncomingFriendRequests);

        Debug.Log("Friends refreshed");
    }

    public void OnPressenceValueChanged(int value)
    {
        FriendsService.Instance.SetPresenceAvailabilityAsync((PresenceAvailabilityOptions)value);
    }
}
