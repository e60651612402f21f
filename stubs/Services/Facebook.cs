// Stand-in for the Facebook SDK: init, login (the player accepts), app requests and the photo
// upload answer at once, and print what they do.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each callback runs before its call returns; Login, AppRequest and API pass a JSON text, API's
/// holding the byte count of the form's image field, or 0 without one.
/// </summary>
public delegate void FacebookDelegate(FBResult result);

public delegate void InitDelegate();

public delegate void HideUnityDelegate(bool isUnityShown);

public class FBResult
{
    internal FBResult(string text) { Text = text; }

    public string Error { get; internal set; }

    public string Text { get; private set; }

    public Texture2D Texture { get; internal set; }
}

public sealed class FB
{
    static int requests;

    public static bool IsInitialized { get; private set; }

    public static bool IsLoggedIn { get; private set; }

    internal static void Reset() { IsInitialized = false; IsLoggedIn = false; requests = 0; }

    public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
    {
        IsInitialized = true;
        Debug.Log("[facebook] initialized");
        onInitComplete();
    }

    public static void ActivateApp() { Debug.Log("[facebook] app activated"); }

    public static void Login(string scope, FacebookDelegate callback)
    {
        IsLoggedIn = true;
        Debug.Log("[facebook] logged in");
        callback(new FBResult("{\"logged_in\":true}"));
    }

    public static void AppRequest(string message, string[] to, List<object> filters, string[] excludeIds, int? maxRecipients, string data, string title, FacebookDelegate callback)
    {
        requests++;
        Debug.Log("[facebook] request dialog: " + title + ": " + message);
        callback(new FBResult("{\"request\":\"" + requests + "\",\"filters\":[\"" + string.Join("\",\"", filters) + "\"],\"max_recipients\":" + maxRecipients + "}"));
    }

    public static void API(string query, Facebook.HttpMethod method, FacebookDelegate callback, WWWForm formData)
    {
        byte[] image;
        formData.fields.TryGetValue("image", out image);
        Debug.Log("[facebook] " + method + " " + query);
        callback(new FBResult("{\"uploaded_bytes\":" + (image == null ? 0 : image.Length) + "}"));
    }
}

namespace Facebook
{
    public enum HttpMethod { POST }
}
