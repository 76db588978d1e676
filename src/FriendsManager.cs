using Unity.Services.Friends.Models;
using UnityEngine;

public class FriendsManager:MonoBehaviour
{

    [SerializeField] Transform ParentGroup;



    [SerializeField]
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void RefreshFriends(System.Collections.Generic.IReadOnlyList<Relationship> friends)
    {
        foreach (Relationship friend in friends)
        {
           
        }

    }

}
