/*
 * Draws a button that asks the Facebook SDK to refresh the current access token and passes the
 * result to HandleResult.
 */
using UnityEngine;

namespace Facebook.Unity.Example
{
	internal class AccessTokenMenu : MenuBase
	{
		protected override void GetGui()
		{
			if (this.Button("Refresh Access Token"))
			{
				FB.Mobile.RefreshCurrentAccessToken(this.HandleResult);
			}
		}
	}
}
