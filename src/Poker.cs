/*
 * A Unity component that sends a GET request built from server, key and uid values stored in
 * PlayerPrefs, and leaves the response text, or false on error, in data. Callers must run api as a
 * coroutine and read data after it finishes. Small helpers parse numbers and format dollar
 * amounts.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class Poker : MonoBehaviour
{
    public object server, key, uid;

    /// <summary>
    /// Unchanged until a request completes.
    /// </summary>
    public object data;

    public object gameId;

    public virtual void Start()
    {
    }

    // Update is called once per frame
    public virtual void Update()
    {

    }

    //API Fetching
    public virtual System.Collections.IEnumerator api(object args)
    {
        server = PlayerPrefs.GetString("server");
        key = PlayerPrefs.GetString("key");
        uid = PlayerPrefs.GetString("uid");
        // With no stored uid, a new GUID is generated and saved so later calls reuse it.
        if (RuntimeServices.EqualityOperator(uid, string.Empty))
        {
            uid = Guid.NewGuid().ToString();
            PlayerPrefs.SetString("uid", uid.ToString());
        }

        Debug.Log("API => " + args + "&uid=" + uid.ToString());

        // args is appended unchanged, so it must start the query itself, e.g. "?a=1" gives
        // server?a=1&uid=...&dealerKey=....
        var url = server.ToString() + args + "&uid=" + uid.ToString() + "&dealerKey=" + key.ToString();
        var www = new WWW(url);
        // Yielding the WWW suspends the coroutine until the download finishes.
        yield return www;
        if (www.error == null)
            data = www.text;
        else
        {
            Debug.Log("WWW Error: " + www.error);
            data = false;
        }
    }

    public virtual float strToFloat(string val)
    {
        // An empty string gives 0 instead of being parsed.
        return ((val != String.Empty) ? UnityBuiltins.parseFloat(val) : 0.0f);
    }

    public virtual int strToInt(string val)
    {
        return ((val != String.Empty) ? UnityBuiltins.parseInt(val) : 0);
    }

    public virtual string CurrencyFormat(float number)
    {
        // "n0" rounds to a whole number with group separators, e.g. 1234.6 becomes "$1,235" under
        // a comma-grouping culture.
        return "$" + number.ToString("n0");
    }
}
