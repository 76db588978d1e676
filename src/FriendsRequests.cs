using System;
using System.Collections.Generic;
using TMPro;
using Unity.Services.Friends.Models;
using UnityEngine;

public class FriendsRequests : MonoBehaviour
{

    [SerializeField] GameObject Container;
    [SerializeField] GameObject FriendRequestObjectTemplate;


    public void Refresh(IReadOnlyList<Relationship> friends)
    {
        ClearFriends();
        foreach (Relationship friend in friends)

        {
            if (friend.Type == RelationshipType.FriendRequest)
            {
                              
                GameObject RequestObject = Instantiate(FriendRequestObjectTemplate, Container.transform);
                FriendRequestUI friendRequest = RequestObject.GetComponent<FriendRequestUI>();
                friendRequest.InitializeFriendUI(friend);

            }

        }


    }
    void ClearFriends()
    {
        foreach (Transform children in Container.GetComponentInChildren<Transform>())
        {

            Destroy(children.gameObject);

        }

    }
}
