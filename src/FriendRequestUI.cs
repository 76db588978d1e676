using System;
using TMPro;
using Unity.Services.Friends.Models;
using UnityEngine;
using UnityEngine.UI;

public class FriendRequestUI : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI FriendName;
    [SerializeField] Button AccpetRequest;
    [SerializeField] Button declineRequest;
    public static event Action<string> OnFriendRequestAccepted;
    public static event Action<string> OnFriendRequestDeclined;
    public void InitializeFriendUI(Relationship friend)
    {
        FriendName.text = "player :" + friend.Member.Id;
        AccpetRequest.onClick.AddListener(() => {

            OnFriendRequestAccepted?.Invoke(friend.Member.Id);

        });

        declineRequest.onClick.AddListener(() =>
        {

            OnFriendRequestDeclined?.Invoke(friend.Member.Id);

        });

    }
}
