using TMPro;
using Unity.Services.Friends;
using Unity.Services.Friends.Exceptions;
using Unity.Services.Friends.Models;
using UnityEngine;

public class AddFriendUI : MonoBehaviour
{
   [SerializeField] TMP_InputField PlayerID;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


   
   public async void AddFriend()
    {
        try {
        if (string.IsNullOrEmpty(PlayerID.text)) { return; }
            var relationship = await FriendsService.Instance.AddFriendAsync(PlayerID.text);

           if (relationship.Type == RelationshipType.FriendRequest)
            {
                Debug.Log("Friend request sent ");
            }

        }
        catch (RelationshipsServiceException e)
        {
            Debug.Log(e);
        }


    }
}
