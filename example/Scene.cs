// The program's start, playing Unity's part: it loads the scene built in code, then per line read passes a frame and acts on the input.
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// Set and Click search only private instance fields, so a field that is public or static is
    /// not found and GetField returns null.
    /// </summary>
    const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
    /// <summary>
    /// scene carries every script component, while friends and requests are the list containers
    /// whose child objects are the rows that Do prints.
    /// </summary>
    static readonly GameObject scene = new(), friends = new(), requests = new();

    public static void Main()
    {
        // Load must finish before the first line is read, because Do assumes Manager's Awake has
        // already run.
        Load();
        // ReadLine returns null at end of input, which ends the loop.
        while (Console.ReadLine() is string line)
        {
            Console.Write(Do(line));
        }
    }

    public static void Load()
    {
        // Each row template is a prefab whose build action adds the row script and then one child
        // per serialized field, so the script is the row's first MonoBehaviour, which Click
        // depends on.
        Set(scene.AddComponent<FriendsUI>(), "Container", friends, "FriendObjectTemplate", new GameObject(row => Set(row.AddComponent<FriendUI>(),
            "block", Child<Button>(row), "removeFriend", Child<Button>(row), "presenceColor", Child<Image>(row), "playerActivity", Child<TextMeshProUGUI>(row))));
        // The field-name strings must match the scripts' private fields exactly, or GetField
        // returns null.
        Set(scene.AddComponent<FriendsRequests>(), "Container", requests, "FriendRequestObjectTemplate", new GameObject(row => Set(row.AddComponent<FriendRequestUI>(),
            "FriendName", Child<TextMeshProUGUI>(row), "AccpetRequest", Child<Button>(row), "declineRequest", Child<Button>(row))));
        Set(scene.AddComponent<AddFriendUI>(), "PlayerID", scene.AddComponent<TMP_InputField>());
        // The list scripts are fetched back from scene, so this has to follow the two Set calls
        // above.
        Set(scene.AddComponent<Manager>(), "friendsUI", scene.GetComponent<FriendsUI>(), "friendsRequestsUI", scene.GetComponent<FriendsRequests>());
        // Awake is private, so it is called through reflection.
        typeof(Manager).GetMethod("Awake", Private).Invoke(scene.GetComponent<Manager>(), null);
    }

    public static string Do(string line)
    {
        // Firing onBeforeRender stands in for a frame: polling subscribers see changes made before
        // this call, and the command's own effects reach them only on the next call.
        Application.onBeforeRender?.Invoke();
        // An empty line gives words[0] == "", which matches no case, so Do("") only passes a frame
        // and prints the lists.
        var words = line.Split(' ');
        switch (words[0])
        {
            case "add":
                // Dropping the first three characters removes "add", so "add abc" sets the text to
                // "abc" and a bare "add" sets "".
                scene.GetComponent<TMP_InputField>().text = line[3..].Trim();
                scene.GetComponent<AddFriendUI>().AddFriend();
                break;
            case "accept":
                // words[1] is a zero-based row index, so a missing index throws
                // IndexOutOfRangeException.
                Click(requests, words[1], "AccpetRequest");
                break;
            case "decline":
                Click(requests, words[1], "declineRequest");
                break;
            case "remove":
                Click(friends, words[1], "removeFriend");
                break;
            case "presence":
                scene.GetComponent<Manager>().OnPressenceValueChanged(int.Parse(words[1]));
                break;
        }
        // Friend rows print before request rows, and each list is numbered from 0; when both lists
        // are empty the result is "".
        return string.Concat(Rows(friends).Select((row, n) => $"friend {n}: {row.GetComponentInChildren<Image>().color} {Text(row)}\n")
            .Concat(Rows(requests).Select((row, n) => $"request {n}: {Text(row)}\n")));
    }

    /// <summary>
    /// The rows are copied into an array, so a row removed during a click does not disturb the
    /// enumeration.
    /// </summary>
    static GameObject[] Rows(GameObject list) => list.transform.Cast<Transform>().Select(row => row.gameObject).ToArray();

    static string Text(GameObject row) => row.GetComponentInChildren<TextMeshProUGUI>().text;

    static T Child<T>(GameObject row) where T : Component, new() => new GameObject(null, row.transform).AddComponent<T>();

    static void Click(GameObject list, string row, string button)
    {
        var script = Rows(list)[int.Parse(row)].GetComponent<MonoBehaviour>();
        ((Button)script.GetType().GetField(button, Private).GetValue(script)).onClick.Invoke();
    }

    static void Set(object script, params object[] fields)
    {
        for (int i = 0; i < fields.Length; i += 2)
        {
            // Arguments alternate between field name and value, so an odd count throws on fields[i
            // + 1].
            script.GetType().GetField((string)fields[i], Private).SetValue(script, fields[i + 1]);
        }
    }
}
