// Plain stand-in for the MoPub ad controller (not the SDK): registers itself as GameManager's MopubController;
// CreateBanner makes a banner available and ShowBanner shows or hides it, reported through Debug.Log. No network.
using UnityEngine;

public class MoPubController : MonoBehaviour
{
	private bool adAvailable;

	public bool AdAvailable
	{
		get { return adAvailable; }
	}

	private void Awake()
	{
		GameManager.Instance.MopubController = this;
	}

	public void CreateBanner()
	{
		adAvailable = true;
		Debug.Log("Ad: banner created");
	}

	public void ShowBanner(bool show)
	{
		Debug.Log(show ? "Ad: banner shown" : "Ad: banner hidden");
	}
}
