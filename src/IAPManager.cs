/*
 * Sells one Google Play product that unlocks all levels, through the Prime31 GoogleIAB plugin.
 * Start subscribes to the plugin's inventory-failure and purchase events. While the static
 * initiated flag is false, it also initialises billing and queries that product. OnDisable removes
 * the same handlers. HandlePurchase starts a purchase. A success stores a flag in PlayerPrefs,
 * which LevelsUnlocked reads, and then opens level selection. A failure returns to the Intro
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Prime31;

public class IAPManager : MonoBehaviour
{
	private static bool initiated;
	private string androidPublicKey;
	public static IAPManager Instance = null;
	private string unlock_all_key = "military_cargo_unlock_all";

	void Awake()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start()
	{
		androidPublicKey="YOUR_ANDROID_PUBLIC_KEY";
		// Listen to all important events
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;

		// The flag is static, so it is shared by every IAPManager instance and survives scene
		// loads.
		if (!initiated)
		{
			GoogleIAB.init( androidPublicKey );
			Debug.Log("GoogleIAB.init");
			GoogleIAB.queryInventory (new string[]{ unlock_all_key });
			Debug.Log("GoogleIAB.queryInventory");
		}

	}


	void OnDisable ()
	{
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
	}

	public bool LevelsUnlocked()
	{
		// The default is false when the key has never been written, so levels stay locked until a
		// purchase succeeds.
		return PlayerPrefsX.GetBool ("levels_unlocked", false);
	}

	public void HandlePurchase ()
	{
		Debug.Log ( string.Format( "buy {0}",  unlock_all_key));
		GoogleIAB.purchaseProduct( unlock_all_key );
	}

	private void purchaseSucceededEvent( GooglePurchase purchase )
	{
		PlayerPrefsX.SetBool ("levels_unlocked", true);
		// Saving writes the flag to disk before the scene change instead of waiting for the
		// application to quit.
		PlayerPrefs.Save ();
		SceneManager.LoadScene ("level_select");
	}

	private void purchaseFailedEvent( string error, int response )
	{
		Debug.Log ( "purchaseFailedEvent: " + error + ", response: " + response );
		SceneManager.LoadScene ("Intro");
	}

	private void queryInventoryFailedEvent( string reason )
	{
		Debug.Log ( string.Format("queryInventoryFailedEvent : {0}" , reason));
	}
}
