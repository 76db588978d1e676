using System;
using TMPro;
using Unity.Services.Friends.Models;
using UnityEngine;
using UnityEngine.UI;

public class FriendUI : MonoBehaviour
{
    [SerializeField] Button block;
    [SerializeField] Button removeFriend;
    [SerializeField] Image presenceColor; 
    [SerializeField] TextMeshProUGUI playerActivity;
    public static event Action<string> OnFriendRemoved;
    public void InitializeFriendUI(Relationship friend)
    {
        presenceColor.color = PresenceColor(friend.Member.Presence.Availability);
        playerActivity.text = friend.Member.Presence.GetActivity<FriendActivity>()==null?" ":friend.Member.Presence.GetActivity<FriendActivity>().Activity;
        removeFriend.onClick.AddListener(() => {

            OnFriendRemoved?.Invoke(friend.Member.Id);

        });
    }

    Color PresenceColor(PresenceAvailabilityOptions options)
    {
        switch (options)
        {

            case PresenceAvailabilityOptions.Online:
                return Color.green;

            case PresenceAvailabilityOptions.Away:
                return Color.blue;
            case PresenceAvailabilityOptions.Busy:
                return Color.red;

        }

        return Color.white;

    }
}
