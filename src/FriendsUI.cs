using System.Collections.Generic;
using System.Linq;
using TMPro;
using Unity.Services.Friends;
using Unity.Services.Friends.Models;
using UnityEngine;

class FriendActivity
{

    public string Activity;

    public FriendActivity()
    {
        Activity = "";
    }

}
public class FriendsUI : MonoBehaviour
{

    [SerializeField]GameObject Container;
    [SerializeField] GameObject FriendObjectTemplate;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Refresh(IReadOnlyList<Relationship> friends)
    {
        ClearFriends();
        Debug.Log(friends.Count);
        foreach (Relationship friend in friends)

        {
            if (friend.Type == RelationshipType.Friend) {
                friend.Member.Presence.GetActivity<FriendActivity>();

              GameObject friendObject=  Instantiate(FriendObjectTemplate, Container.transform);

                FriendUI friendUI = friendObject.GetComponent<FriendUI>();
                  friendUI.InitializeFriendUI(friend);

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
