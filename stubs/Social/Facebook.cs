// Stand-in for the Facebook SDK (FB, FBResult, Facebook.HttpMethod, Facebook.FacebookDelegate):
// nobody is ever signed in; a login or API call answers at once with an error result.
using UnityEngine;

namespace Facebook
{
    public enum HttpMethod { GET, POST, DELETE }

    public delegate void FacebookDelegate(FBResult result);
}

public class FBResult
{
    public FBResult(string text) { Text = text; }

    public string Text { get; private set; }
}

public static class FB
{
    public static bool IsLoggedIn { get { return false; } }

    public static void Login(string scope, Facebook.FacebookDelegate callback)
    {
        if (callback != null) callback(new FBResult("Facebook is not available"));
    }

    public static void Logout() { }

    public static void API(string query, Facebook.HttpMethod method, Facebook.FacebookDelegate callback)
    {
        API(query, method, callback, null);
    }

    public static void API(string query, Facebook.HttpMethod method, Facebook.FacebookDelegate callback, WWWForm formData)
    {
        Debug.Log("FB: not signed in, " + method + " " + query + " not sent");
        if (callback != null) callback(new FBResult("not logged in"));
    }
}
