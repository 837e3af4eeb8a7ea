using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using LANNOLIX.PTCS;
using RainierClientSDK.source.Friend;
using UnityEngine;

/// <summary>
/// Manager for handling PTCS login
/// </summary>
public class PTCSLoginManager : ManagerSingleton<PTCSLoginManager>
{
	public override List<Type> Dependencies
	{
		get { return new List<Type>(); }
	}

	//WebView singleton
	[SerializeField]
	private LoginWebView loginWebView = null;

	protected override IEnumerator Initialize()
	{
		// Proceed if the login webview wa null and attempt to find the first instance at the root of this game object
		if (loginWebView == null)
		{
			// Only used when nothing was assigned in the inspector; the search includes
			// inactive-safe lookup of the first child found.
			loginWebView = gameObject.GetComponentInChildren<LoginWebView>();
		}

		yield return null;
	}

	/// <summary>
	/// Log the user in
	/// </summary>
	async void Login()
	{
		await LoginAsync();
	}

	/// <summary>
	/// Log the user in
	/// </summary>
	async Task LoginAsync()
	{
		// Find the main camera and reset the Unity UI camera to refrence to prevent Home Safari custom URL scheme callback
		Camera mainCamera = Camera.main;
		// Every child canvas is pointed at the main camera before the web view opens.
		Canvas[] canvases = transform.GetComponentsInChildren<Canvas>();

		foreach (var canvas in canvases)
		{
			canvas.worldCamera = mainCamera;
		}

		// The auth token is set only when login succeeds; on failure the previous token is kept.
		if (await loginWebView.LoginAsync())
		{
			Friend.helper.SetAuthToken(loginWebView.accessToken);
		}
	}

	/// <summary>
	/// Log the user out
	/// </summary>
	void Logout()
	{
		loginWebView.Logout();
	}
}
