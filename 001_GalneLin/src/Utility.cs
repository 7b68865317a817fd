using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using ZalreLia;

/// <summary>
/// Small helpers shared by the whole game: parsing of data text (invariant culture), child object
/// handling, the network check, counter animation steps, video playback and debug output.
/// </summary>
public static class Utility
{
	#region constants
	private const string CLONE_TAG = "(Clone)";

	/// <summary>
	/// A counter moves a tenth of its remaining distance per step (at least 1).
	/// </summary>
	private const int COUNTER_STEP_DIVISOR = 10;
	#endregion

	#region debug
	public static void PrintDebugMsg(string a_msg)
	{
		Debug.Log(a_msg);
	}
	#endregion

	#region parsing
	/// <summary>
	/// The enum member named by a_text (surrounding spaces ignored), or a_default when the text is
	/// empty or names no member.
	/// </summary>
	public static T ParseEnum<T>(T a_default, string a_text) where T : struct
	{
		if (string.IsNullOrEmpty(a_text))
		{
			return a_default;
		}

		T result;
		if (Enum.TryParse<T>(a_text.Trim(), out result) && Enum.IsDefined(typeof(T), result))
		{
			return result;
		}
		return a_default;
	}

	/// <summary>
	/// The integer in a_text, or a_default when it is empty or not an integer.
	/// </summary>
	public static int ParseStrToInt(string a_text, int a_default = 0)
	{
		int result;
		if (!string.IsNullOrEmpty(a_text) && int.TryParse(a_text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
		{
			return result;
		}
		return a_default;
	}

	/// <summary>
	/// The number in a_text ("0.5"), or 0 when it is empty or not a number.
	/// </summary>
	public static float ParseStrToFloat(string a_text)
	{
		float result;
		if (!string.IsNullOrEmpty(a_text) && float.TryParse(a_text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out result))
		{
			return result;
		}
		return 0f;
	}
	#endregion

	#region strings
	/// <summary>
	/// The object name without the "(Clone)" that Instantiate appends.
	/// </summary>
	public static string RemoveCloneTag(string a_name)
	{
		return a_name.Replace(CLONE_TAG, string.Empty).Trim();
	}

	/// <summary>
	/// Every word with a capital first letter and the rest in small letters: "HEAVY PUNCH" gives
	/// "Heavy Punch".
	/// </summary>
	public static string ToCamelCase(string a_text)
	{
		if (string.IsNullOrEmpty(a_text))
		{
			return a_text;
		}

		StringBuilder builder = new StringBuilder(a_text.Length);
		bool isWordStart = true;
		for (int i = 0; i < a_text.Length; i++)
		{
			char c = a_text[i];
			if (char.IsWhiteSpace(c))
			{
				isWordStart = true;
				builder.Append(c);
			}
			else
			{
				builder.Append(isWordStart ? char.ToUpperInvariant(c) : char.ToLowerInvariant(c));
				isWordStart = false;
			}
		}
		return builder.ToString();
	}
	#endregion

	#region objects
	/// <summary>
	/// Puts a_child under a_parent with a zero local position and rotation, unit scale and the
	/// parent's layer, as a freshly added UI child.
	/// </summary>
	public static void AddChildObject(GameObject a_parent, GameObject a_child)
	{
		Transform t = a_child.transform;
		t.parent = a_parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		a_child.layer = a_parent.layer;
	}

	/// <summary>
	/// Destroys every child of a_parent. The children are detached first, so the parent (a grid,
	/// say) no longer counts them in the frame before the destruction takes effect.
	/// </summary>
	public static void DeleteChildObject(Transform a_parent)
	{
		for (int i = a_parent.childCount - 1; i >= 0; i--)
		{
			GameObject child = a_parent.GetChild(i).gameObject;
			child.transform.parent = null;
			UnityEngine.Object.Destroy(child);
		}
	}

	/// <summary>
	/// The first transform named a_name in the hierarchy under a_root (a_root included), searched
	/// depth first; null when there is none.
	/// </summary>
	public static Transform FindTransform(Transform a_root, string a_name)
	{
		if (a_root.name == a_name)
		{
			return a_root;
		}

		for (int i = 0; i < a_root.childCount; i++)
		{
			Transform found = FindTransform(a_root.GetChild(i), a_name);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}
	#endregion

	#region ui
	/// <summary>
	/// One step of a counting label: a_current moved towards a_target by a tenth of the distance,
	/// at least 1, never past the target. 0 towards 100 gives 10, 95 towards 100 gives 96.
	/// </summary>
	public static int OnUpdateCoinGold(int a_current, int a_target)
	{
		int distance = a_target - a_current;
		if (distance == 0)
		{
			return a_target;
		}

		int step = Mathf.Max(1, Mathf.Abs(distance) / COUNTER_STEP_DIVISOR);
		if (step >= Mathf.Abs(distance))
		{
			return a_target;
		}
		return a_current + (distance > 0 ? step : -step);
	}

	/// <summary>
	/// Plays a full-screen video. The engine's full-screen player would take a_controlMode (Full
	/// shows the player controls, Hidden none); here the video goes to the game's native video
	/// plug-in, which takes only the name.
	/// </summary>
	public static void OnVideoPreview(string a_videoName, FullScreenMovieControlMode a_controlMode = FullScreenMovieControlMode.Full)
	{
		PrintDebugMsg("Video : " + a_videoName + " (" + a_controlMode + ")");
		NativeVideo.Instance.PlayVideo(a_videoName);
	}
	#endregion

	#region network
	public static bool CheckInternetConnection()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	/// <summary>
	/// Would send the purchase (product, signature and order details) to the publisher's IAP
	/// verification server and wait up to a_timeOutSeconds for its answer. That server cannot be
	/// reached from here, so, like a licence check without its licence server, the purchase is
	/// never verified: no network call is made and the answer is always false.
	/// </summary>
	public static bool ProductVerification(string a_productId, string a_signature, IAPVerification.PurchaseDetails a_details, int a_timeOutSeconds)
	{
		PrintDebugMsg("Product verification for " + a_productId + " refused: no verification server");
		return false;
	}
	#endregion
}
